using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class MepCanvasAeroSurface : MonoBehaviour
{
    public InputField inputDragCoefficient;
    public InputField inputDownForceCoefficient;

    public void aplicarInputCoeficientes()
    {
       // A comma or a point marks the decimals; a field that is not a number keeps its coefficient.
       float valor;
       // Objects are looked up on every call, and the same values go to all of them.
       // FindObjectsOfType skips inactive objects. Example: "0,35" becomes 0.35, but "1.000,5"
       // becomes "1.000.5" and fails.
       foreach (CyveviaVPAeroSurface AS in FindObjectsOfType(typeof(CyveviaVPAeroSurface)))
            {
                if (float.TryParse(inputDragCoefficient.text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out valor)) AS.dragCoefficient = valor;
                if (float.TryParse(inputDownForceCoefficient.text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out valor)) AS.downforceCoefficient = valor;
            }
        }

    public void Fechar()
    {
        this.gameObject.SetActive(false);
    }

}
