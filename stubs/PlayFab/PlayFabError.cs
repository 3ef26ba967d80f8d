// Stand-in for PlayFab's Unity client SDK: the error handed to an error callback, with the codes
// that the in-memory title answers with.
namespace PlayFab
{
    /// <summary>
    /// Only some of the SDK's codes, numbered from zero in order, unlike the SDK's enum with its
    /// explicit values.
    /// </summary>
    public enum PlayFabErrorCode
    {
        InvalidParams,
        InvalidTitleId,
        NotAuthenticated,
        AccountNotFound,
        InvalidUsernameOrPassword,
        UsernameNotAvailable,
        EmailAddressNotAvailable,
        LinkedAccountAlreadyClaimed,
        AccountNotLinked,
        InsufficientFunds,
        ItemNotFound,
        CatalogNotConfigured,
        StoreNotFound,
        WrongPrice,
        WrongVirtualCurrency,
        NoRemainingUses,
        InvalidReceipt,
        InvalidPurchaseTransactionStatus,
        PurchaseDoesNotExist,
        InvalidPaymentProvider,
        CouponCodeNotFound,
        CouponAlreadyRedeemed,
        NoKeyInInventory,
        CharacterNotFound,
        SharedGroupIdInUse,
        SharedGroupNotFound,
        NotAuthorized,
        UsersAlreadyFriends,
        TradeDoesNotExist,
        TradeStatusNotValidForAccepting,
        TradeStatusNotValidForCancelling,
        TradeAcceptingUserNotAllowed,
        TradeInventoryItemIsNotOwned,
        TradeMissingOfferedAndAcceptedItems,
        ContentNotFound
    }

    /// <summary>
    /// Carries no HTTP code, status or ErrorDetails, unlike the SDK's error.
    /// </summary>
    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;

        public PlayFabError(PlayFabErrorCode error, string errorMessage)
        {
            Error = error;
            ErrorMessage = errorMessage;
        }
    }
}
