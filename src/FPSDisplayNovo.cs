/*
 * Keeps a smoothed fps value and shows it, with the bus speed once temCtrlBus is set, on a canvas.
 * Whether the canvas is shown is read from CyveviaPrefs in Awake, toggled with the Menu key, and
 * written back in OnDestroy. Its fields are static, so other code sets ctrlBus and temCtrlBus and
 * reads fps.
 */
using UnityEngine;
using UnityEngine.UI;
using Cyvevia;
/// <summary>
/// Small FPS and speed overlay whose visibility is toggled with the Menu key and kept in
/// CyveviaPrefs as 1 or 0.
/// </summary>
public class FPSDisplayNovo : MonoBehaviour {

    public static FPSDisplayNovo instance;
    
    public GameObject canvasFPSNovo;
    public Text txtFPS;
    public Text txtVelocidade;

    public static int fps;
    public static bool mostrarFPSNovo = true;
    float deltaTime = 0.0f;
    public static bool temCtrlBus;
    public static CYVEVIAControlesBus ctrlBus;


	
	void Awake ()
    {
        instance = this;
        // A missing key defaults to 1, so the overlay starts visible.
        mostrarFPSNovo = CyveviaPrefs.GetInt("mostrarFPSNovo", 1) == 1;
	}
    public void SalvaFPSNovo()
    {
        if(mostrarFPSNovo)
        {
            CyveviaPrefs.SetInt("mostrarFPSNovo", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("mostrarFPSNovo", 0);
        }
    }
    void OnDestroy()
    {
        SalvaFPSNovo();
        instance = null;
    }

    // Update is called once per frame
    void Update () 
    {
        // Smoothing runs even while hidden or paused, so the static fps stays current for other
        // readers.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        fps = (int)(1.0f / deltaTime);
        
        if(Input.GetKeyUp(KeyCode.Menu))
        {
            mostrarFPSNovo = !mostrarFPSNovo;
        }

        if (mostrarFPSNovo)
        {
            // While paused the canvas is left in its current state and the texts are not updated.
            if (CyveviaMobileControls.taPausado)
                return;
            if(!canvasFPSNovo.activeInHierarchy)
                canvasFPSNovo.SetActive(true);
            txtFPS.text = fps.ToString();
            if(temCtrlBus)
            {
                txtVelocidade.text = ((int)ctrlBus.speedkmh).ToString();
            }
                
        }
        else
        {
            if (canvasFPSNovo.activeInHierarchy)
                canvasFPSNovo.SetActive(false);
        }
	}
}
