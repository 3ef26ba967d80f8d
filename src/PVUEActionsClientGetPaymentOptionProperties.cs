/*
 * Copies the currency, provider name, price and store credit of one PlayFab payment option into
 * PlayMaker variables. The input variable holds a wrapper whose paymentOption field carries the
 * PlayFab object. The two amounts are converted to int for the FsmInt outputs. The action finishes
 * in the same frame.
 */
namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
	[Tooltip("Retrieves all the Response Properties from the provided Payment Options.")]
	public class PVUEActionsClientGetPaymentOptionProperties : FsmStateAction
	{

        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Available methods by which the user can pay.")]
        [ObjectType(typeof(WeltaLin.ClientModels.PaymentOption))]
        public FsmObject paymentOption;

        [ActionSection("Response Properties")]
        [Tooltip("Specific currency to use to fund the purchase.")]
        public FsmString currency;
        [Tooltip("Name of the purchase provider for this option.")]
        public FsmString providerName;
        [Tooltip("Amount of the specified currency needed for the purchase.")]
        public FsmInt price;
        [Tooltip("Amount of existing credit the user has with the provider.")]
        public FsmInt storeCredit;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;


        public override void OnEnter()
		{

            // A value of another type gives null here, and the next line then throws.
            WeltaLin.ClientModels.PaymentOption option = paymentOption.Value as WeltaLin.ClientModels.PaymentOption;
            PlayFab.ClientModels.PaymentOption determinedPaymentOption = option.paymentOption;

            currency.Value = determinedPaymentOption.Currency;
            providerName.Value = determinedPaymentOption.ProviderName;
            // Convert.ToInt32 throws an OverflowException when an amount does not fit an int. A
            // price of 3,000,000,000, for example, is above 2,147,483,647 and stops the action
            // before Finish.
            price.Value = System.Convert.ToInt32(determinedPaymentOption.Price);
            storeCredit.Value = System.Convert.ToInt32(determinedPaymentOption.StoreCredit);

            // The error field and errorEvent are never set or sent, so a failed conversion
            // surfaces only as the exception.
            Finish();

        }

	}
}
