/*
 * Sets up Unity IAP for seven non-consumable donation products and turns their receipts into
 * unlocked features. One instance survives scene loads and starts store initialization; when the
 * store answers, OnInitialized keeps the controller in static fields and reapplies features from
 * existing receipts. Purchases start through the static BuyProductID, and the store's answer comes
 * back in ProcessPurchase or OnPurchaseFailed, which save the matching flags and post a message to
 * the purchase screen when it is open. The Checa methods read receipts from the shared controller
 * and report false before initialization.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using System;

public class IAP : MonoBehaviour, IStoreListener {

    static IAP instanciaIAP;
    public static string kDoar1 = "colaborar1";
    public static string kDoar2 = "colaborar2";
    public static string kDoar3 = "colaborar3";
    public static string kDoar4 = "colaborar4";
    public static string kDoar5 = "colaborar5";
    public static string kDoarTeste = "teste";
    public static string kDoarEarlyAccessAndroid = "earlyaccess";

    /// <summary>
    /// Static and public so other scripts, such as the purchase screen, read prices and receipts
    /// from it without a reference to this instance.
    /// </summary>
    public static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    static Action<bool> er;


    void Awake() {
        // The first instance is kept across scene loads; any later copy is destroyed at once and
        // returns before touching the store, so initialization starts only once.
        if (instanciaIAP == null) {
            instanciaIAP = this;
            DontDestroyOnLoad(this.gameObject);
        } else {
            DestroyImmediate(this.gameObject);
            return;
        }

        if (m_StoreController == null) {
            InitializePurchasing();
        }
    }


    public void InitializePurchasing() {
        if (IsInitialized()) {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(kDoar1, ProductType.NonConsumable);
        builder.AddProduct(kDoar2, ProductType.NonConsumable);
        builder.AddProduct(kDoar3, ProductType.NonConsumable);
        builder.AddProduct(kDoar4, ProductType.NonConsumable);
        builder.AddProduct(kDoar5, ProductType.NonConsumable);

        builder.AddProduct(kDoarTeste, ProductType.NonConsumable);
        builder.AddProduct(kDoarEarlyAccessAndroid, ProductType.NonConsumable);


        // Initialization is asynchronous: results arrive through OnInitialized or
        // OnInitializeFailed, and until the first of these succeeds IsInitialized stays false.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both references are set together in OnInitialized, so checking both means the store answered
    /// successfully.
    /// </summary>
    public static bool IsInitialized() {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public bool ChecaPruduto(string id) {
        if (IsInitialized()) {
            Product produtoProcurado = m_StoreController.products.WithID(id);
            return (produtoProcurado.hasReceipt);
        }
        return false;
    }

    /// <summary>
    /// True if any of the seven products has a receipt; any exception while reading them is
    /// swallowed and reported as false.
    /// </summary>
    public bool ChecaColaborador() {
        try {
            if (IsInitialized()) {
                bool ehCoorador = (m_StoreController.products.WithID(kDoarEarlyAccessAndroid).hasReceipt) ||
                                    (m_StoreController.products.WithID(kDoarTeste).hasReceipt) ||
                                    (m_StoreController.products.WithID(kDoar1).hasReceipt) ||
                                    (m_StoreController.products.WithID(kDoar2).hasReceipt) ||
                                    (m_StoreController.products.WithID(kDoar3).hasReceipt) ||
                                    (m_StoreController.products.WithID(kDoar4).hasReceipt) ||
                                    (m_StoreController.products.WithID(kDoar5).hasReceipt);

                return ehCoorador;
            }
        }
        catch {
        }
        return false;
    }

    /// <summary>
    /// Only the five donation tiers count here; the test and early-access products do not.
    /// </summary>
    public bool ChecaColaboradorPremium() {
        try {
            if (IsInitialized()) {
                bool ehCoorador = (m_StoreController.products.WithID(kDoar1).hasReceipt) ||
                                    (m_StoreController.products.WithID(kDoar2).hasReceipt) ||
                                    (m_StoreController.products.WithID(kDoar3).hasReceipt) ||
                                    (m_StoreController.products.WithID(kDoar4).hasReceipt) ||
                                    (m_StoreController.products.WithID(kDoar5).hasReceipt);

                return ehCoorador;
            }
        }
        catch {
        }
        return false;
    }



    public bool ChecaColaboradorEarlyAccess() {
        try {
            if (IsInitialized()) {
                bool ehCoorador = (m_StoreController.products.WithID(kDoarEarlyAccessAndroid).hasReceipt);

                return ehCoorador;
            }
        } catch {
        }
        return false;
    }

    public bool ChecaColaborador2() {
        bool receiptPayload = false;
        try {
            // Builds a receipt validator from the store tangle data and the app identifier; a
            // controller that is not yet set makes the outer catch return false.
            var validador = new UnityEngine.Purchasing.Security.CrossPlatformValidator(UnityEngine.Purchasing.Security.GooglePlayTangle.Data(), UnityEngine.Purchasing.Security.AppleTangle.Data(), Application.identifier); //validação
            Product[] produtos = m_StoreController.products.all; //checa todos os produtos

            try {
                // Any receipt that validates without throwing sets the result to true; the first
                // IAPSecurityException leaves the loop and keeps the result from earlier receipts.
                // With no products the result stays false.
                for (int i = 0; i < produtos.Length; i++) {
                    var result = validador.Validate(produtos[i].receipt);
                    receiptPayload = true;
                }
            } catch (UnityEngine.Purchasing.Security.IAPSecurityException) {

            }


            return receiptPayload;
        } catch {
            receiptPayload = false;
            return false;
        }
    }


    public static void BuyProductID(string productId) {
        if (IsInitialized()) {
            Product product = m_StoreController.products.WithID(productId);

            // Unknown ids give a null product and unavailable ones are skipped; only a started
            // purchase reaches ProcessPurchase or OnPurchaseFailed.
            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            } else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        } else {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases() {
        if (!IsInitialized()) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is requested only on iOS and macOS players; other platforms just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        } else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        // Reapplies the saved flags from whatever receipts the store reports on each successful
        // initialization.
        RestauraItensComprados();
    }

    /// <summary>
    /// The three checks are independent: a tier 1 to 5 receipt sets both no-ads and full, the
    /// early-access receipt sets no-ads and early access, and the test receipt sets only no-ads.
    /// </summary>
    public void RestauraItensComprados() {
        //restaura compras
        if (ChecaColaborador())
            SalvaDoador();
        if (ChecaColaboradorPremium())
            SalvaDoadorPremium();
        if (ChecaColaboradorEarlyAccess())
            SalvaDoadorEarlyAccessAndroid();
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    private void SalvaDoador() {
        ProtonConstantes.SalvaUsuarioSemAds(true);
    }

    private void SalvaDoadorEarlyAccessAndroid() {
        ProtonConstantes.SalvaUsuarioEarlyAccessAndroid(true);
    }

    private void SalvaDoadorPremium() {
        ProtonConstantes.SalvaUsuarioCompleto(true);
    }

    private void MsgObrigado(string txt) {
        try {
            // The leading slash limits the search to a root object of that name, so the message is
            // dropped silently outside the purchase scene.
            GameObject abrirPopupIAP = GameObject.Find("/IAPcenaComprar");
            if (abrirPopupIAP)
                abrirPopupIAP.GetComponent<IAPComprar>().MsgObrigadoIAPComprou(txt);
        }
        catch {
        }
    }

    private void MsgErro(string txt) {
        try {
            GameObject abrirPopupIAP = GameObject.Find("/IAPcenaComprar");
            if (abrirPopupIAP)
                abrirPopupIAP.GetComponent<IAPComprar>().MsgObrigadoIAPErro(txt);
        }
        catch {
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        // Ids are matched exactly with ordinal comparison. Example: buying kDoar3 saves no-ads and
        // full, then shows the thanks text with (3).
        if (String.Equals(args.purchasedProduct.definition.id, kDoar1, StringComparison.Ordinal)) {
            SalvaDoador();
            SalvaDoadorPremium();
            MsgObrigado("1");
            Debug.LogWarning("Doou 1");
        } else if (String.Equals(args.purchasedProduct.definition.id, kDoar2, StringComparison.Ordinal)) {
            SalvaDoador();
            SalvaDoadorPremium();
            MsgObrigado("2");
            Debug.LogWarning("Doou 2");
        } else if (String.Equals(args.purchasedProduct.definition.id, kDoar3, StringComparison.Ordinal)) {
            SalvaDoador();
            SalvaDoadorPremium();
            MsgObrigado("3");
            Debug.LogWarning("Doou 3");
        } else if (String.Equals(args.purchasedProduct.definition.id, kDoar4, StringComparison.Ordinal)) {
            SalvaDoador();
            SalvaDoadorPremium();
            MsgObrigado("4");
            Debug.LogWarning("Doou 4");
        } else if (String.Equals(args.purchasedProduct.definition.id, kDoar5, StringComparison.Ordinal)) {
            SalvaDoador();
            SalvaDoadorPremium();
            MsgObrigado("5");
            Debug.LogWarning("Doou 5");
        } else if (String.Equals(args.purchasedProduct.definition.id, kDoarTeste, StringComparison.Ordinal)) {
            SalvaDoador();
            MsgObrigado("T");
            Debug.LogWarning("Doou teste");
        } else if (String.Equals(args.purchasedProduct.definition.id, kDoarEarlyAccessAndroid, StringComparison.Ordinal)) {
            SalvaDoador();
            SalvaDoadorEarlyAccessAndroid();
            MsgObrigado("EA");
            Debug.LogWarning("Doou early access Android");
        } else {
            MsgErro("Unrecognized product: " + args.purchasedProduct.definition.id);
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for every product, recognized or not, so the store treats each
        // purchase as finished and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        // The message shows the store-specific id, which can differ from the id passed to
        // BuyProductID.
        MsgErro("FAIL. Product: " + product.definition.storeSpecificId);
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
