/*
 * Tests PaymentService against the stub store: start-up in the editor and on a device, buying with
 * and without payment, and routing store callbacks to the listener of the pending purchase.
 * Register puts the config, tracking and payment services in the locator without starting the
 * payment service, so each test chooses when, or whether, Start runs. Static switches such as
 * StubStoreController.Pay and Application's platform are put back in finally blocks, since later
 * tests see the same statics.
 */
using System.Collections.Generic;
using JellyPhysics.Analytics.SBS;
using UnityEngine;
using Wooga.Services.InAppPurchase;
using Xunit;

namespace JellyPhysics.Tests
{
    public class PaymentServiceTests
    {
        /// <summary>
        /// Keeps only the latest callback as text, so each assertion reads the outcome of the last
        /// purchase.
        /// </summary>
        private class Listener : IPaymentResultListener
        {
            public string Result;

            public void OnPaymentSucceeded(List<Resource> grantedResources)
            {
                Result = "granted " + grantedResources.Count;
            }

            public void OnPaymentFailed(PurchaseFailureReason reason)
            {
                Result = reason.ToString();
            }

            public void OnPaymentDeferred()
            {
                Result = "deferred";
            }
        }

        /// <summary>
        /// A store that leaves each purchase pending.
        /// </summary>
        private class PendingStore : IStoreController
        {
            public List<Product> Products
            {
                // Each read returns a new empty list, and InitiatePurchase does nothing. A
                // purchase never hears back until the test calls the service's callbacks itself.
                get { return new List<Product>(); }
            }

            public void InitiatePurchase(string productId)
            {
            }

            public void ConfirmPendingPurchase(Transaction transaction)
            {
            }
        }

        /// <summary>
        /// Its flow name shop shows up as flow=shop in the funnel log lines.
        /// </summary>
        private static readonly BuyHardCurrencyFlowTrackingData Shop = new BuyHardCurrencyFlowTrackingData("shop");

        /// <summary>
        /// Registers the services as the start does; the payment service is not started.
        /// </summary>
        private static PaymentService Register()
        {
            // The ConfigService supplies the PaymentConfig products that prices and resources come
            // from.
            ConfigTests.Start(new ConfigService(false, false));
            ServiceLocator.Add<ITrackingService>(new TrackingService());
            var service = new PaymentService();
            ServiceLocator.Add<IPaymentService>(service);
            return service;
        }

        [Fact]
        public void TheEditorsStoreStartsWithTheMockProductsOfThePaymentConfig()
        {
            using (new TestProject())
            {
                PaymentService service = Register();
                // Before Start no store is known, so the price text is empty.
                Assert.Equal(string.Empty, service.PriceTextForProductIdentifier("hc_pack_small"));
                int done = 0;
                service.OnInitializeDone += () => done++;
                service.Start();
                // In the editor the stub store starts at once, marks the service Authenticated and
                // raises OnInitializeDone once.
                Assert.Equal(AuthState.Authenticated, service.AuthState);
                Assert.Equal(1, done);
                Assert.Equal(550, service.ResourcesForProductIdentifier("hc_pack_large")[0].Amount);
                // A product that the store does not offer gives null resources and an empty price
                // text.
                Assert.Null(service.ResourcesForProductIdentifier("hc_pack_retired"));
                Assert.Equal("P99.00", service.PriceTextForProductIdentifier("hc_pack_small"));
                Assert.Equal(string.Empty, service.PriceTextForProductIdentifier("hc_pack_retired"));
                // hc_pack_large costs 15, and 15 / (1 - 0.25) = 20 gives the non-discounted text
                // for 25 percent off.
                Assert.Equal("$20.00", service.NonDiscountedPriceText("hc_pack_large", 25));
                Assert.Equal(15f, service.PriceAmountForProductIdentifier("hc_pack_large"));
            }
        }

        [Fact]
        public void DeviceStoresTakeTheEnvironmentsKeyFailHereAndRestartOnResume()
        {
            using (new TestProject())
            using (var log = new LogCapture())
            {
                // Off the editor on Android there is no device store, so the start reports
                // PurchasingUnavailable and leaves the service NotAuthenticated. The logged key is
                // the one for the Staging environment.
                Application.isEditor = false;
                Application.platform = RuntimePlatform.Android;
                try
                {
                    PaymentService service = Register();
                    service.Start();
                    Assert.Equal(AuthState.NotAuthenticated, service.AuthState);
                    Assert.True(log.Has("(Google Play key: YOUR_GOOGLE_PLAY_PUBLIC_KEY_TEST)"));

                    // A Nightly environment makes the start throw ConfigException.
                    JPEnvironment.Config.Type = "Nightly";
                    Assert.Throws<ConfigException>(() => Register().Start());
                    JPEnvironment.Config.Type = "Staging";
                    // Back in the editor, pausing keeps the failed state, and resuming starts the
                    // store again, this time as the stub store.
                    Application.isEditor = true;
                    service.OnApplicationPause(true);
                    Assert.Equal(AuthState.NotAuthenticated, service.AuthState);
                    service.OnApplicationPause(false);
                    Assert.Equal(AuthState.Authenticated, service.AuthState);
                }
                finally
                {
                    JPEnvironment.Config.Type = "Staging";
                    Application.isEditor = true;
                    Application.platform = RuntimePlatform.LinuxEditor;
                }
            }
        }

        [Fact]
        public void UnpaidPurchasesAreDeclinedAndEachStepTracked()
        {
            using (new TestProject())
            using (var log = new LogCapture())
            {
                PaymentService service = Register();
                var listener = new Listener();
                // Buying before Start fails at once as PurchasingUnavailable and is tracked as
                // buy_product_failed with message Not Authenticated.
                service.BuyProductIdentifier("hc_pack_small", Shop, listener);
                Assert.Equal("PurchasingUnavailable", listener.Result);
                Assert.True(log.Has("payment_funnel: flow=shop, step=buy_product_failed, transaction_id=, message=Not Authenticated"));

                service.Start();
                service.BuyProductIdentifier("hc_pack_small", Shop, listener);
                // With Pay false the stub store declines; the funnel message joins the reason with
                // the store's message, and nothing is granted.
                Assert.Equal("PaymentDeclined", listener.Result);
                Assert.True(log.Has("payment_funnel: flow=shop, step=buy_product, transaction_id=, message=hc_pack_small"));
                Assert.True(log.Has("step=buy_product_failed, transaction_id=, message=PaymentDeclined not paid"));
                Assert.Equal(0, ServiceLocator.Get<IPlayerStateService>().GetResourceAmount(ResourceType.HardCurrency));
            }
        }

        [Fact]
        public void PaidPurchasesAreValidatedGrantedAndConfirmed()
        {
            using (new TestProject())
            using (var log = new LogCapture())
            {
                PaymentService service = Register();
                service.Start();
                var listener = new Listener();
                // Pay is static, so it is reset in finally for the tests that follow.
                StubStoreController.Pay = true;
                try
                {
                    service.BuyProductIdentifier("hc_pack_large", Shop, listener);
                    // hc_pack_large grants two resources. Its tracking keys reach validation, the
                    // purchase is confirmed with the store, and the funnel ends at
                    // purchase_complete.
                    Assert.Equal("granted 2", listener.Result);
                    Assert.True(log.Has("tracked with product_id, HardCurrency, MeteorBoost"));
                    Assert.True(log.Has("WoogaPurchasing: confirmed hc_pack_large"));
                    Assert.True(log.Has("step=purchase_complete"));
                    service.BuyProductIdentifier("hc_pack_small", Shop, listener);
                    // 650 is the hard currency granted by both purchases together.
                    Assert.Equal(650, ServiceLocator.Get<IPlayerStateService>().GetResourceAmount(ResourceType.HardCurrency));
                }
                finally
                {
                    StubStoreController.Pay = false;
                }
            }
        }

        [Fact]
        public void StoreCallbacksReachTheListenerOfThePendingPurchase()
        {
            using (new TestProject())
            using (var log = new LogCapture())
            {
                PaymentService service = Register();
                // OnInitialized is called directly with a store that never answers, so the first
                // purchase stays pending.
                service.OnInitialized(new PendingStore());
                var buyer = new Listener();
                var second = new Listener();
                service.BuyProductIdentifier("hc_pack_small", Shop, buyer);
                // A second buy while one is pending fails at once with ExistingPurchasePending,
                // and the first buyer keeps the pending slot.
                service.BuyProductIdentifier("hc_pack_small", Shop, second);
                Assert.Equal("ExistingPurchasePending", second.Result);

                // A store failure reaches the first buyer and ends its pending purchase; a cancel
                // is tracked as step cancelled.
                service.OnPurchaseFailed(new PurchaseFailedEventArgs(PurchaseFailureReason.UserCancelled, string.Empty, null));
                Assert.Equal("UserCancelled", buyer.Result);
                Assert.True(log.Has("step=cancelled"));
                // With the slot free again the buyer can buy, and a deferral goes to that buyer
                // too.
                service.BuyProductIdentifier("hc_pack_small", Shop, buyer);
                service.OnPurchaseDeferred("hc_pack_small");
                Assert.Equal("deferred", buyer.Result);
            }
        }
    }
}
