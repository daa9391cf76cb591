using UnityEngine;
using UnityEngine.UI;

public class MepCanvasAeroSurface : MonoBehaviour
{
    public InputField inputDragCoefficient;
    public InputField inputDownForceCoefficient;

    public void aplicarInputCoeficientes()
    {
       foreach (CyveviaVPAeroSurface AS in FindObjectsOfType(typeof(CyveviaVPAeroSurface)))
            {
                AS.dragCoefficient = float.Parse(inputDragCoefficient.text);
                AS.downforceCoefficient = float.Parse(inputDownForceCoefficient.text);
            }
        }

    public void Fechar()
    {
        this.gameObject.SetActive(false);
    }

}
