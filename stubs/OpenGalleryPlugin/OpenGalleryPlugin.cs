// Stand-in for the gallery picker plugin: hands back the picture file the host or a test chose, to escolheuImagemDaGaleria on the given script.
using UnityEngine;

public class OpenGalleryPlugin : MonoBehaviour
{
	// The "picked" picture file; null means the user cancelled and nothing is handed back.
	public static string pickedFilePath;

	public int tipoGaleriaPegarImagem;
	public MonoBehaviour objComScriptPasta;

	public void OnClickOpenGalleryCamera(bool camera)
	{
		if (pickedFilePath != null)
			objComScriptPasta.SendMessage("escolheuImagemDaGaleria", pickedFilePath);
	}
}
