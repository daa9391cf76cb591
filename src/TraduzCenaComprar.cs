/*
 * Sets the purchase-scene texts from the saved language on Awake, with one branch for English and
 * one for Brazilian Portuguese. Besides the on-screen labels, it fills two static strings, a
 * thank-you message and an error word, which are plain strings rather than Text components. For
 * any other language code nothing is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Traducao dos textos na cena de comprar</summary>
public class TraduzCenaComprar : MonoBehaviour {

    public Text txtPagtoRemoveAds , botaoVoltar, txt1, txt2, txtAvisoDoacao3, botaoSenha;
    /// <summary>
    /// Static, so the value is shared rather than held per instance. It stays null until
    /// AplicaTraducao runs with "en-US" or "pt-BR".
    /// </summary>
    public static string txtObrigadoSkins;
    public static string txtErroNaCompra;

	void Awake () {
        // Falls back to "en-US" when no language has been saved, so the English branch runs on a
        // first launch.
        AplicaTraducao(CyveviaPrefs.GetString("idioma", "en-US"));
    }

    void AplicaTraducao(string lang)
    {

        if (lang.Equals("en-US"))
        {
            // If one of the Text fields is unassigned, its assignment throws and the catch skips
            // the rest. The two static strings come first, so they are already set by then.
            try
            {
                txtObrigadoSkins = "Thank you very much! With your support this game will get better ;)";
                txtErroNaCompra = "Error";
                txtPagtoRemoveAds.text = "Any payment will remove ads. If you like donating more, use the buttons above. You may also donate at www.jogo-sim.example. Thank you for you support!";

                botaoVoltar.text = "Back";
                txt1.text = "Thank you for your support! Most features are free, but some will be available only for our supporters, since they help us making it! We are a small team, not a big company. With these payments we can have more time to work on this project, modelling and programming.";
                txt2.text = "After you pay, please send us the invoice number that Google will email to you to atendimento@jogo-sim.example (it begins with GPA...). You will receive the password to unlock the PC version in a few days.";
                txtAvisoDoacao3.text = "You will play without ads or messagens on the screen, and have early access to the next buses (when they come) and articulated mods in both Android and PC versions.";
                botaoSenha.text = "Do you have a\npasswd?";
            }
            catch
            {
                // nao faz nada
            }
        }else if (lang.Equals("pt-BR"))
        {
            // This branch sets the same fields in the same order as the English one, so a label
            // added to one branch needs a matching line here.
            txtObrigadoSkins = "Muito obrigado! Com seu apoio o game andará mais rápido ;)";
            txtErroNaCompra = "Erro";
            txtPagtoRemoveAds.text = "Qualquer pagamento removerá os anúncios. Se quiser doar mais, use os botões acima. Você pode fazer por boleto ou Paypal no www.jogo-sim.example. Muito obrigado pelo seu apoio!";
            botaoVoltar.text = "Voltar";
            txt1.text = "Obrigado pelo interesse em apoiar! A maioria dos recursos são grátis, mas alguns são liberados apenas aos colaboradores, pois eles nos ajudam a fazer o jogo! Este game é feito por uma equipe pequena. Não somos uma empresa grande. Com estes pagamentos podemos dedicar mais tempo à construção do game.";
            txt2.text = "Depois de pagar, por favor, envie o número do pedido (GPA...) que o Google vai lhe mandar por e-mail para atendimento@jogo-sim.example. Você receberá em alguns dias a senha para desbloquear a versão PC.";
            txtAvisoDoacao3.text = "Você jogará sem anúncios nem mensagens na tela, e terá acesso antecipado aos próximos ônibus (quando vierem) e mods de articulados tanto na versão Android como PC.";
            botaoSenha.text = "Tem\nsenha?";
        }
    }
}
