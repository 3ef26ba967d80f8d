/*
 * Selects one payment option wrapper from a PlayMaker array by index and copies its currency,
 * provider, price and store credit into output variables. The amounts are converted to int. The
 * selected wrapper is kept in storePaymentOption for later actions. The action finishes in the
 * same frame.
 */
namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
	[Tooltip("Retrieves the Payment Option properties using given index.")]
	public class PVUEActionsClientGetPaymentOptionPropertiesFromIndex : FsmStateAction
	{

        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Available methods by which the user can pay.")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.PaymentOption))]
        public FsmArray paymentOption;
        [Tooltip("The index of the item requested from the Payment Options.")]
        public FsmInt index;

        [ActionSection("Response Properties")]
        [Tooltip("Specific currency to use to fund the purchase.")]
        public FsmString currency;
        [Tooltip("Name of the purchase provider for this option.")]
        public FsmString providerName;
        [Tooltip("Amount of the specified currency needed for the purchase.")]
        public FsmInt price;
        [Tooltip("Amount of existing credit the user has with the provider.")]
        public FsmInt storeCredit;

        [UIHint(UIHint.Variable)]
        [Tooltip("Store the current Payment Option Info.")]
        [ObjectType(typeof(WeltaLin.ClientModels.PaymentOption))]
        public FsmObject storePaymentOption;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;


        public override void OnEnter()
		{

            // The local variable has the same name as the field, so "this." is needed to read the
            // array. The index must lie between zero and the length minus one.
            WeltaLin.ClientModels.PaymentOption paymentOption = this.paymentOption.Values[index.Value] as WeltaLin.ClientModels.PaymentOption;
            PlayFab.ClientModels.PaymentOption determinedPaymentOption = paymentOption.paymentOption;

            currency.Value = determinedPaymentOption.Currency;
            providerName.Value = determinedPaymentOption.ProviderName;
            // Amounts above int.MaxValue make Convert.ToInt32 throw, and then neither the outputs
            // below nor storePaymentOption are set.
            price.Value = System.Convert.ToInt32(determinedPaymentOption.Price);
            storeCredit.Value = System.Convert.ToInt32(determinedPaymentOption.StoreCredit);

            // The stored object is the array's own wrapper, not a copy, so later actions that read
            // storePaymentOption share it with the array.
            storePaymentOption.Value = paymentOption;

            // Finish runs only when everything above succeeded.
            Finish();

        }

	}
}
