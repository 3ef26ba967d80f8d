// The project's wrappers that let an FsmObject or an FsmArray hold a PlayFab model: each is a
// ScriptableObject holding the model in one public field.
using UnityEngine;

namespace WeltaLin.ClientModels
{
    /// <summary>
    /// Each class here derives from ScriptableObject, which is a UnityEngine.Object, so an instance
    /// can sit in an FsmObject or in an FsmArray of objects; in Unity such instances are made with
    /// ScriptableObject.CreateInstance rather than with new.
    /// </summary>
    public class CartItem : ScriptableObject
    {
        /// <summary>
        /// The PlayFab type is written out in full because the wrapper has the same simple name
        /// inside this namespace. The field stays null until a caller assigns a model to it.
        /// </summary>
        public PlayFab.ClientModels.CartItem cartItem;
    }

    public class CatalogItem : ScriptableObject
    {
        public PlayFab.ClientModels.CatalogItem catalogItem;
    }

    public class CharacterInventory : ScriptableObject
    {
        public PlayFab.ClientModels.CharacterInventory characterInventory;
    }

    public class CharacterLeaderboardEntry : ScriptableObject
    {
        public PlayFab.ClientModels.CharacterLeaderboardEntry characterLeaderboardEntry;
    }

    public class CharacterResult : ScriptableObject
    {
        public PlayFab.ClientModels.CharacterResult characterResult;
    }

    public class FriendInfo : ScriptableObject
    {
        public PlayFab.ClientModels.FriendInfo friendInfo;
    }

    /// <summary>
    /// Holds request settings rather than returned data: among the shown SDK types, this type fills
    /// InfoRequestParameters of the Google and Twitch login requests.
    /// </summary>
    public class GetPlayerCombinedInfoRequestParams : ScriptableObject
    {
        public PlayFab.ClientModels.GetPlayerCombinedInfoRequestParams getPlayerCombinedInfoRequestParams;
    }

    public class GetPlayerCombinedInfoResultPayload : ScriptableObject
    {
        public PlayFab.ClientModels.GetPlayerCombinedInfoResultPayload getPlayerCombinedInfoResultPayload;
    }

    public class ItemInstance : ScriptableObject
    {
        public PlayFab.ClientModels.ItemInstance itemInstance;
    }

    public class ItemPurchaseRequest : ScriptableObject
    {
        public PlayFab.ClientModels.ItemPurchaseRequest itemPurchaseRequest;
    }

    public class LogStatement : ScriptableObject
    {
        public PlayFab.ClientModels.LogStatement logStatement;
    }

    public class PaymentOption : ScriptableObject
    {
        public PlayFab.ClientModels.PaymentOption paymentOption;
    }

    public class PlayerLeaderboardEntry : ScriptableObject
    {
        public PlayFab.ClientModels.PlayerLeaderboardEntry playerLeaderboardEntry;
    }

    public class PlayerStatisticVersion : ScriptableObject
    {
        public PlayFab.ClientModels.PlayerStatisticVersion playerStatisticVersion;
    }

    public class RegionInfo : ScriptableObject
    {
        public PlayFab.ClientModels.RegionInfo regionInfo;
    }

    public class SharedGroupDataRecord : ScriptableObject
    {
        public PlayFab.ClientModels.SharedGroupDataRecord sharedGroupDataRecord;
    }

    public class StatisticNameVersion : ScriptableObject
    {
        public PlayFab.ClientModels.StatisticNameVersion statisticNameVersion;
    }

    public class StatisticUpdate : ScriptableObject
    {
        public PlayFab.ClientModels.StatisticUpdate statisticUpdate;
    }

    public class StatisticValue : ScriptableObject
    {
        public PlayFab.ClientModels.StatisticValue statisticValue;
    }

    public class StoreItem : ScriptableObject
    {
        public PlayFab.ClientModels.StoreItem storeItem;
    }

    public class TitleNewsItem : ScriptableObject
    {
        public PlayFab.ClientModels.TitleNewsItem titleNewsItem;
    }

    public class TradeInfo : ScriptableObject
    {
        public PlayFab.ClientModels.TradeInfo tradeInfo;
    }

    public class UserAccountInfo : ScriptableObject
    {
        public PlayFab.ClientModels.UserAccountInfo userAccountInfo;
    }

    public class UserDataRecord : ScriptableObject
    {
        /// <summary>
        /// Program.Show reads userDataRecord.Value from array elements of this type, so an element
        /// whose field was left null makes that read throw a NullReferenceException.
        /// </summary>
        public PlayFab.ClientModels.UserDataRecord userDataRecord;
    }

    public class VirtualCurrencyRechargeTime : ScriptableObject
    {
        public PlayFab.ClientModels.VirtualCurrencyRechargeTime virtualCurrencyRechargeTime;
    }
}

namespace WeltaLin
{
    /// <summary>
    /// Sits in WeltaLin rather than in WeltaLin.ClientModels, following the type it wraps, which
    /// comes from PlayFab.Json and not from the client models.
    /// </summary>
    public class JsonObject : ScriptableObject
    {
        public PlayFab.Json.JsonObject jsonObject;
    }
}
