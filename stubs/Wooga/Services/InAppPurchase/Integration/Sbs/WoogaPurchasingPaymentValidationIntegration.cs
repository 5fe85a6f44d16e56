// Stand-in for the in-app purchase SDK's link to the backend's payment validation: a store listener
// that validates each purchase before the game applies and confirms it.
using System;
using System.Collections.Generic;

namespace Wooga.Services.InAppPurchase.Integration.Sbs
{
    public static class WoogaPurchasingPaymentValidationIntegration
    {
        /// <summary>
        /// A listener that forwards the store's calls to inner, but for a purchase validates the
        /// receipt, applies the transaction and confirms it once applied. verboseLogging is not used
        /// by the stand-in.
        /// </summary>
        public static IStoreListener CreateStoreListener(PaymentValidationClient validation, IStoreListener inner,
            Func<Transaction, bool> applyTransaction, Action<TransactionState, Transaction> trackTransactionState,
            Func<Transaction, Dictionary<string, object>, Dictionary<string, object>> addTrackingParameters,
            bool verboseLogging, Action<string, Transaction, string> trackFunnel)
        {
            return new ValidatingStoreListener(validation, inner, applyTransaction, trackTransactionState, addTrackingParameters, trackFunnel);
        }
    }
}
