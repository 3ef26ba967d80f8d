// Stand-in for PlayFab's Unity client SDK: the error handed to an error callback, with the codes
// that the in-memory title answers with.
namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        Success,
        InvalidParams,
        InvalidTitleId,
        NotAuthenticated,
        AccountNotFound,
        InvalidUsernameOrPassword,
        UsernameNotAvailable,
        EmailAddressNotAvailable,
        LinkedAccountAlreadyClaimed,
        AccountAlreadyLinked,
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
        PurchaseInitializationFailure,
        InvalidPaymentProvider,
        CouponCodeNotFound,
        CouponAlreadyRedeemed,
        ContainerNotOwned,
        NoKeyInInventory,
        CharacterNotFound,
        SharedGroupIdInUse,
        SharedGroupNotFound,
        NotAuthorized,
        UsersAlreadyFriends,
        InvalidFriend,
        TradeDoesNotExist,
        TradeStatusNotValidForAccepting,
        TradeStatusNotValidForCancelling,
        TradeAcceptingUserNotAllowed,
        TradeInventoryItemIsNotOwned,
        TradeMissingOfferedAndAcceptedItems,
        InvalidVirtualCurrency,
        ContentNotFound,
        PlayerNotInGame,
        ReportAlreadySent
    }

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
