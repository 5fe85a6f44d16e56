// Stand-in for the store listener that the in-app purchase SDK's validation link makes.
using System;
using System.Collections.Generic;

namespace Wooga.Services.InAppPurchase.Integration.Sbs
{
    internal class ValidatingStoreListener : IStoreListener
    {
        private readonly PaymentValidationClient _validation;
        private readonly IStoreListener _inner;
        private readonly Func<Transaction, bool> _applyTransaction;
        private readonly Action<TransactionState, Transaction> _trackTransactionState;
        private readonly Func<Transaction, Dictionary<string, object>, Dictionary<string, object>> _addTrackingParameters;
        private readonly Action<string, Transaction, string> _trackFunnel;
        private IStoreController _controller;

        public ValidatingStoreListener(PaymentValidationClient validation, IStoreListener inner,
            Func<Transaction, bool> applyTransaction, Action<TransactionState, Transaction> trackTransactionState,
            Func<Transaction, Dictionary<string, object>, Dictionary<string, object>> addTrackingParameters,
            Action<string, Transaction, string> trackFunnel)
        {
            _validation = validation;
            _inner = inner;
            _applyTransaction = applyTransaction;
            _trackTransactionState = trackTransactionState;
            _addTrackingParameters = addTrackingParameters;
            _trackFunnel = trackFunnel;
        }

        public void OnInitialized(IStoreController controller)
        {
            _controller = controller;
            _inner.OnInitialized(controller);
        }

        public void OnInitializedFailed(InitializationFailureReason error)
        {
            _inner.OnInitializedFailed(error);
        }

        public void OnPurchaseFailed(PurchaseFailedEventArgs e)
        {
            _inner.OnPurchaseFailed(e);
        }

        public void OnPurchaseDeferred(string productId)
        {
            _inner.OnPurchaseDeferred(productId);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Transaction transaction = e.transaction;
            _trackFunnel("validate_receipt", transaction, string.Empty);
            if (!_validation.Validate(transaction, _addTrackingParameters(transaction, new Dictionary<string, object>())))
            {
                _trackTransactionState(TransactionState.Rejected, transaction);
                _inner.OnPurchaseFailed(new PurchaseFailedEventArgs(PurchaseFailureReason.Unknown, "receipt not valid", null));
                return PurchaseProcessingResult.Pending;
            }
            _trackTransactionState(TransactionState.Validated, transaction);
            if (!_applyTransaction(transaction))
            {
                return PurchaseProcessingResult.Pending;
            }
            _controller.ConfirmPendingPurchase(transaction);
            _trackTransactionState(TransactionState.Confirmed, transaction);
            _trackFunnel("purchase_complete", transaction, string.Empty);
            return PurchaseProcessingResult.Complete;
        }
    }
}
