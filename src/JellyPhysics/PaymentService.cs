/*
 * Connects the game to the in-app purchase store. Start, and each resume from pause, tries to
 * initialize purchasing with a store listener built by the validation integration and with a
 * product list taken from PaymentConfig. The successful OnInitialized callback caches the store's
 * products by id so the price queries can answer. BuyProductIdentifier lets only one purchase with
 * a listener run at a time: it stores the listener and flow tracking data, and whichever outcome
 * callback fires first (failure, deferral or applied transaction) reports to that listener and
 * clears it. AuthState moves from NotAuthenticated to Authenticating to Authenticated, or back to
 * NotAuthenticated when initialization fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Substance.Game;
using UnityEngine;
using VoodooSound;
using Wooga.Services.InAppPurchase;
using Wooga.Services.InAppPurchase.Configuration;
using Wooga.Services.InAppPurchase.Integration;
using Wooga.Services.InAppPurchase.Integration.Sbs;

namespace JellyPhysics
{
    public class PaymentService : AbstractService, IStoreListener, IPaymentService
    {
        public PaymentService()
        {
            // NotAuthenticated is the only state in which TryInitialize starts initialization.
            AuthState = AuthState.NotAuthenticated;
        }

        /// <summary>
        /// The empty default handler lets OnInitialized call Invoke without a null check.
        /// </summary>
        public event Action OnInitializeDone = () => { };

        /// <summary>
        /// The config is fetched from the service locator on every read and is not cached here.
        /// </summary>
        private PaymentConfig PaymentConfig
        {
            get
            {
                Option<PaymentConfig> paymentConfigOption = 
                    ServiceLocator.Get<IConfigService>().GetConfig<PaymentConfig>();
                JPDebug.Assert(paymentConfigOption.HasValue, "PaymentService: Missing PaymentConfig.");
                return paymentConfigOption.Value;
            }
        }

        private OffersConfig OffersConfig
        {
            get
            {
                Option<OffersConfig> offersConfigOption = 
                    ServiceLocator.Get<IConfigService>().GetConfig<OffersConfig>();
                JPDebug.Assert(offersConfigOption.HasValue, "PaymentService: Missing OffersConfig.");
                return offersConfigOption.Value;
            }
        }


        #region fields

        private IStoreController _storeController;
        /// <summary>
        /// Filled only by OnInitialized, so every price lookup misses until the store has
        /// initialized.
        /// </summary>
        private readonly Dictionary<string, Product> _productByIdentifier = new Dictionary<string, Product>();
        /// <summary>
        /// Non-null while a purchase with a listener is in flight; BuyProductIdentifier treats it
        /// as the pending-purchase lock.
        /// </summary>
        private IPaymentResultListener _paymentResultListener;
        /// <summary>
        /// Kept from the last BuyProductIdentifier call and reused by later store callbacks for
        /// funnel tracking.
        /// </summary>
        private BuyHardCurrencyFlowTrackingData _flowTrackingData;

        const bool VerboseLogging = true;

        #endregion

        public override void Start()
        {
            WoogaPurchasingLoggingUtil.VerboseLogging = VerboseLogging;
            TryInitialize();
        }

        public override void Cleanup(bool triggeredManually)
        {
            _paymentResultListener = null;
            // Replacing the event with a no-op removes every subscriber while keeping Invoke
            // non-null.
            OnInitializeDone = () => { };
        }

        public override void OnApplicationPause(bool paused)
        {
            // Only resume retries, so a failed initialization gets another attempt each time the
            // app returns to the foreground.
            if (!paused)
            {
                TryInitialize();
            }
        }

        public void TryInitialize()
        {
            // Ignored while Authenticating or Authenticated, so repeated calls cannot start a
            // second initialization.
            if (AuthState == AuthState.NotAuthenticated)
            {
                AuthState = AuthState.Authenticating;
                WoogaPurchasing.Initialize(GetStoreListener(), GetStoreConfig());
            }
        }

        private IStoreListener GetStoreListener()
        {
            // The integration's listener receives the store callbacks and forwards them to this
            // class, and to the delegates, for validation, applying transactions and tracking.
            return WoogaPurchasingPaymentValidationIntegration.CreateStoreListener(
                Wooga.Services.SBS.PaymentValidation, 
                this,
                ApplyTransactionToUserState, 
                TrackTransactionState,
                AddTrackingParametersToTransactionTrackingData,
                false,
                TrackPaymentFunnel
                );
        }

        private ConfigurationBuilder GetStoreConfig()
        {
            // Every configured product id is registered as consumable.
            string[] productIds = new List<string>(PaymentConfig.ResourcesByProductIdentifier.Keys).ToArray();
            ConfigurationBuilder configurationBuilder = new ConfigurationBuilder().AddConsumableProducts(productIds);
            // Editor and CI builds use the stub store, with mock products only when the provider
            // returns a list; other platforms besides Android and iPhone get no store-specific
            // setup.
            if (Application.isEditor || JPEnvironment.Type == "CI")
            {
                List<Product> mockProducts = MockProductProvider.GetMockProducts();
                if (mockProducts != null)
                {
                    configurationBuilder.Configure<IStubStoreConfiguration>().SetProducts(mockProducts);
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                configurationBuilder.Configure<IGooglePlayConfiguration>().SetPublicKey(GetPaymentKey());
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                configurationBuilder.Configure<IAppleStoreConfiguration>();
            }
            return configurationBuilder;
        }

        private string GetPaymentKey()
        {
            string type = JPEnvironment.Type;
            // A null or unrecognized environment type falls through to the exception below; CI and
            // Staging share one key.
            if (type != null)
            {
                switch (type)
                {
                    case "CI":
                        return "YOUR_GOOGLE_PLAY_PUBLIC_KEY_TEST";
                    case "Staging":
                        return "YOUR_GOOGLE_PLAY_PUBLIC_KEY_TEST";
                    case "Production":
                        return "YOUR_GOOGLE_PLAY_PUBLIC_KEY_PRODUCTION";
                    default:
                        break;
                }
            }
            throw new ConfigException("ConfigService: Unknown environment: " + JPEnvironment.Config.Type);
        }

        public AuthState AuthState { get; private set; }

        public List<Resource> ResourcesForProductIdentifier(string productIdentifier)
        {
            // Returns null for an id that has no configured resources.
            return PaymentConfig.ResourcesByProductIdentifier.ContainsKey(productIdentifier) 
                ? PaymentConfig.ResourcesByProductIdentifier[productIdentifier] : null;
        }

        public string PriceTextForProductIdentifier(string productIdentifier)
        {
            // Empty for unknown ids; the peso sign becomes "P" and spaces are dropped, so "₱
            // 49.00" turns into "P49.00".
            return _productByIdentifier.ContainsKey(productIdentifier)
               ? _productByIdentifier[productIdentifier].priceText.Replace("₱", "P").Replace(" ", String.Empty) : String.Empty;
        }

        public string NonDiscountedPriceText(string productIdentifier, int discount)
        {
            string nonDiscountedPriceText = string.Empty;

            // Unknown ids give an empty string without logging.
            if (!_productByIdentifier.ContainsKey(productIdentifier))
            {
                return nonDiscountedPriceText;
            }

            Product productById = _productByIdentifier[productIdentifier];

            if (productById != null)
            {
                var currencyCode = productById.currencyCode;
                if (currencyCode != null)
                {
                    var discountedPrice = productById.priceAmount;
                    CultureInfo culture = LocalizationHelper.GetCultureInfoFromCurrencyCode(currencyCode);
                    // Undoes the percentage discount: a price of 4.99 with discount 50 gives 4.99
                    // / (1 - 0.5) = 9.98, which is formatted as currency in the culture for the
                    // product's currency code.
                    nonDiscountedPriceText = (discountedPrice / (1 - discount / 100f)).ToString("C", culture);
                }
            }
            else
            {
                JPDebug.LogWarning("PaymentService", "Couldn't get product for id: " + productIdentifier);
            }
            
            // The same cleanup as the plain price text, and an added "PHP" code is shortened to
            // "P".
            return nonDiscountedPriceText.Replace("₱", "P").Replace(" ", String.Empty).Replace("PHP", "P");
        }
        
        public float PriceAmountForProductIdentifier(string productIdentifier)
        {
            if (_productByIdentifier.ContainsKey(productIdentifier))
            {
                return _productByIdentifier[productIdentifier].priceAmount;
            }
            // Unknown ids return 0, which callers cannot tell apart from a free product.
            return 0;
        }

        public void BuyProductIdentifier(string productIdentifier, BuyHardCurrencyFlowTrackingData flowTrackingData, IPaymentResultListener resultListener = null)
        {
            // Unknown serves as "no failure yet"; if both checks below fail, the pending-purchase
            // reason overwrites the authentication one.
            PurchaseFailureReason result = PurchaseFailureReason.Unknown;
            if (AuthState != AuthState.Authenticated)
            {
                TrackPaymentFunnel(flowTrackingData, "buy_product_failed", string.Empty, "Not Authenticated");
                result = PurchaseFailureReason.PurchasingUnavailable;
            }

            if (_paymentResultListener != null)
            {
                TrackPaymentFunnel(flowTrackingData, "buy_product_failed", string.Empty, "Previous operation pending");
                result = PurchaseFailureReason.ExistingPurchasePending;
            }

            if (result == PurchaseFailureReason.Unknown)
            {
                TrackPaymentFunnel(flowTrackingData, "buy_product", string.Empty, productIdentifier);

                // Listener and tracking data must be stored before InitiatePurchase so that the
                // callbacks it triggers can find them.
                _paymentResultListener = resultListener;
                _flowTrackingData = flowTrackingData;
                _storeController.InitiatePurchase(productIdentifier);
            }
            else
            {
                // Rejected purchases go only to the caller's own listener; the stored pending
                // listener is left untouched.
                if (resultListener != null)
                {
                    resultListener.OnPaymentFailed(result);
                }
            }
        }

        #region IStoreListener

        public void OnInitialized(IStoreController controller)
        {
            // Clearing first keeps Add from throwing on ids already cached by an earlier
            // initialization.
            _productByIdentifier.Clear();

            _storeController = controller;
            foreach (Product product in _storeController.Products)
            {
                _productByIdentifier.Add(product.productId, product);
            }

            AuthState = AuthState.Authenticated;
            JPDebug.LogInfo("PaymentService initialized");

            // Subscribers run only after products are cached and AuthState is Authenticated, so
            // they can query prices and buy right away.
            OnInitializeDone.Invoke();
        }

        public void OnInitializedFailed(InitializationFailureReason error)
        {
            // Resetting to NotAuthenticated allows TryInitialize to retry on the next resume.
            AuthState = AuthState.NotAuthenticated;
            JPDebug.LogInfo("PaymentService FAILED initialisation");
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            // Always reports Pending, so this class itself never confirms a purchase to the store.
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Wooga.Services.InAppPurchase.PurchaseFailedEventArgs e)
        {
            // User cancellations are tracked as "cancelled" rather than as a failure and are not
            // logged as warnings.
            if (e.reason == PurchaseFailureReason.UserCancelled)
            {
                TrackPaymentFunnel(_flowTrackingData, "cancelled", string.Empty, string.Empty);
            }
            else
            {
                JPDebug.LogWarning("PaymentService", "Payment failed " + e.message + " " + e.purchasedProduct + " " + e.reason);
                TrackPaymentFunnel(_flowTrackingData, "buy_product_failed", string.Empty, e.reason + " " + e.message);
            }

            if (_paymentResultListener != null)
            {
                // The listener is notified once and then cleared, which releases the lock so
                // another purchase can start.
                _paymentResultListener.OnPaymentFailed(e.reason);
                _paymentResultListener = null;
            }
        }

        public void OnPurchaseDeferred(string productId)
        {
            // Deferral tells the listener and releases the lock, but records no funnel step.
            if (_paymentResultListener != null)
            {
                _paymentResultListener.OnPaymentDeferred();
                _paymentResultListener = null;
            }
        }

        public void OnLogNativeMessage(LogType type, string message)
        {
            JPDebug.LogInfo(message);
        }

        #endregion

        private bool ApplyTransactionToUserState(Transaction transaction)
        {
            // The Offers API receives the stored flow data and listener, and the listener is
            // cleared afterwards so the next purchase is allowed.
            bool varified = API.Offers.ApplyTransactionToUserState(transaction, _flowTrackingData, _paymentResultListener);
            _paymentResultListener = null;
            return varified;
        }

        private void TrackTransactionState(TransactionState state, Transaction transaction)
        {
        }

        private Dictionary<string, object> AddTrackingParametersToTransactionTrackingData(Transaction transaction, Dictionary<string, object> transactionSetupTrackingData)
        {
            return API.Offers.AddTrackingParametersToTransactionTrackingData(transaction, transactionSetupTrackingData);
        }

        public void TrackPaymentFunnel(string step, Wooga.Services.InAppPurchase.Transaction transaction, string message = "")
        {
            // Uses the flow data from the most recent BuyProductIdentifier call, not data tied to
            // this particular transaction.
            TrackPaymentFunnel(_flowTrackingData, step, transaction.transactionId, message);
        }

        private void TrackPaymentFunnel(BuyHardCurrencyFlowTrackingData trackingData, string step, string transactionId, string message)
        {
            // The step is always written to the log, whether or not a tracking service is
            // registered.
            JPDebug.LogInfo(" " + step + " " + message + " ");
            if (ServiceLocator.Has<ITrackingService>())
            {
                ServiceLocator.Get<ITrackingService>().TrackPaymentFunnel(trackingData, step, transactionId, message);
            }
            else
            {
                // trackingData is null when a store callback arrives before any purchase has been
                // started.
                JPDebug.LogWarning("Payment funnel without tracking service", "Step: " + step + " " + trackingData);
            }
        }
    }
}
