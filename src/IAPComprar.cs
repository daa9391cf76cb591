/*
 * Drives the donation screen: it replaces the first button's placeholder text with store prices,
 * starts purchases through IAP, shows the thanks or error messages IAP sends back, and returns to
 * scene 0 on Back or Escape. Each buy button stays inert until prices have loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IAPComprar : MonoBehaviour {
    public Text txtBotao1;
    public Text txtBotao2;
    public Text txtBotao3;
    public Text txtBotao4;
    public Text txtBotao5;
    public GameObject obrigado;

    string txtBotaoInicial;


    void Start() {
        try {
            // The first button's starting text is the placeholder that every price check and click
            // guard compares against.
            txtBotaoInicial = txtBotao1.text;
        }
        catch {
        }

        AtualizaPrecosUI();
        // Polls every 5 seconds after a 3-second delay, since the store may finish initializing
        // after this scene starts.
        this.InvokeRepeating("AtualizaPrecosUI", 3, 5);
    }

    void AtualizaPrecosUI() {
        try {
            // Only button 1 is compared, so once its price is set none of the buttons are
            // refreshed again; all five are written together.
            if (txtBotaoInicial.Equals(txtBotao1.text)) { //só atualiza o preço do produto se ele ainda estiver no valor default
                if (IAP.IsInitialized()) {
                    try {
                        txtBotao1.text = IAP.m_StoreController.products.WithID(IAP.kDoar1).metadata.localizedPriceString;
                        txtBotao2.text = IAP.m_StoreController.products.WithID(IAP.kDoar2).metadata.localizedPriceString;
                        txtBotao3.text = IAP.m_StoreController.products.WithID(IAP.kDoar3).metadata.localizedPriceString;
                        txtBotao4.text = IAP.m_StoreController.products.WithID(IAP.kDoar4).metadata.localizedPriceString;
                        txtBotao5.text = IAP.m_StoreController.products.WithID(IAP.kDoar5).metadata.localizedPriceString;

                    }
                    catch {
                    }
                }
            }
        }
        catch {
        }
    }

    public void MsgObrigadoIAPComprou(string texto) {
        try {
            obrigado.GetComponent<Text>().text = TraduzCenaComprar.txtObrigadoSkins + " (" + texto + ")";
        }
        catch {
        }
    }

    public void MsgObrigadoIAPErro(string texto) {
        try {
            obrigado.GetComponent<Text>().text = TraduzCenaComprar.txtErroNaCompra + " (" + texto + ")";
        }
        catch {
        }
    }

    public void ClicouDoar1() {
        // Clicks are ignored while the button still shows the placeholder, that is, before prices
        // arrived from an initialized store.
        if (txtBotao1.text == txtBotaoInicial) { return; }
        IAP.BuyProductID(IAP.kDoar1);
    }
    public void ClicouDoar2() {
        if (txtBotao2.text == txtBotaoInicial) { return; }
        IAP.BuyProductID(IAP.kDoar2);
    }
    public void ClicouDoar3() {
        if (txtBotao3.text == txtBotaoInicial) { return; }
        IAP.BuyProductID(IAP.kDoar3);
    }
    public void ClicouDoar4() {
        if (txtBotao4.text == txtBotaoInicial) { return; }
        IAP.BuyProductID(IAP.kDoar4);
    }
    public void ClicouDoar5() {
        if (txtBotao5.text == txtBotaoInicial) { return; }
        IAP.BuyProductID(IAP.kDoar5);
    }


    public void ClicouComprarTeste() {
        // The test and early-access buttons are gated on button 1's price, not on their own text.
        if (txtBotao1.text == txtBotaoInicial) { return; }
        IAP.BuyProductID(IAP.kDoarTeste);
    }


    public void ClicouComprarOpcao2() {
        if (txtBotao1.text == txtBotaoInicial) { return; }
        IAP.BuyProductID(IAP.kDoarEarlyAccessAndroid);
    }





    public void ClicouVoltar() {
        SceneManager.LoadScene(0);
    }

    public void ClicouBotaoSenha() {
        SceneManager.LoadScene("cenaSenha");
    }

    void Update() {
        // Escape also covers the Android back button.
        if (Input.GetKeyUp(KeyCode.Escape)) {
            ClicouVoltar();
        }
    }
}
