/*
 * Four PlayMaker actions unpack PlayFab client records that earlier actions stored as WeltaLin
 * wrapper objects in FSM variables. Two of them read one wrapper from an object variable. The
 * other two take an array variable and an index, pick one element, read it the same way and also
 * write the picked wrapper back into an object variable. Each OnEnter casts the variable to the
 * wrapper type, reaches the PlayFab record through the wrapper's field, and copies its members
 * into separate FSM variables, turning timestamps into text. It then calls Finish in the same
 * call, and the action keeps no state of its own between entries.
 */
using UnityEngine;
using HutongGames.PlayMaker;

using WeltaLin.ClientModels;

using PlayFab.ClientModels;

/// <summary>
/// 
/// 
/// 
/// 
/// P-VUE Data
/// using Playfab Client/Server API Properties to PlayMaker SDK
/// 
/// 
/// 
/// 
/// </summary>
/// 
namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Retrieves the Stored User Data Record properties.
    /// </summary>

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the Stored User Data Record properties.")]
    public class PVUEActionsClientGetUserDataRecordProperties : FsmStateAction
    {
        #region REQUEST PROPERTIES

        /// <summary>
        /// The inspector offers only FSM variables here, so the wrapper must already be stored in a
        /// variable when the state is entered.
        /// </summary>
        [ActionSection("Request Properties")]

        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(WeltaLin.ClientModels.UserDataRecord))]
        [Tooltip("The stored User Data Record.")]
        public FsmObject userData;

        #endregion

        #region RESPONSE PROPERTIES

        /// <summary>
        /// Receives the record's Value exactly as stored, with no parsing or conversion.
        /// </summary>
        [ActionSection("Response Properties")]
        [Tooltip("Data stored for the specified group data key. (Read Only)")]
        public FsmString value;
        /// <summary>
        /// The timestamp arrives only as text from ToString, so any date comparison or arithmetic
        /// has to be done on the record itself, not on this string.
        /// </summary>
        [Tooltip("Timestamp for when this data was last updated. (Read Only)")]
        public FsmString lastUpdated;
        /// <summary>
        /// The enum type on the attribute limits the inspector to UserDataPermission variables,
        /// which matches the value copied in OnEnter.
        /// </summary>
        [Tooltip("Indicates whether this data can be read by all users (public) or only members of the group (private). (Read Only)")]
        [ObjectType(typeof(UserDataPermission))]
        public FsmEnum permission;
        #endregion

        #region MISC PROPERTIES

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        /// <summary>
        /// Runs once when the state is entered and completes in that same call. No per-frame update
        /// is needed because the record is already in memory.
        /// </summary>
        public override void OnEnter()
        {
            // Wraps are ScriptableObjects because an FsmObject can only hold a UnityEngine.Object,
            // so the PlayFab record is reached through the wrapper's field. The variable must hold
            // a WeltaLin UserDataRecord; any other type makes the "as" cast yield null and this
            // line throw.
            PlayFab.ClientModels.UserDataRecord dataRecord = (userData.Value as WeltaLin.ClientModels.UserDataRecord).userDataRecord;

            value.Value = dataRecord.Value;
            // ToString formats the timestamp by the current culture settings, so the same record
            // can give different text on machines with different settings.
            lastUpdated.Value = dataRecord.LastUpdated.ToString();
            permission.Value = dataRecord.Permission.Value;

            // Finish marks this action done, so the state can take its FINISHED transition once
            // every action in it has finished.
            Finish();
        }
    }

    /// <summary>
    /// Retrieves the User Data Record using given index.
    /// </summary>

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the User Data Record using given index.")]
    public class PVUEActionsClientGetUserDataRecordPropertiesFromIndex : FsmStateAction
    {
        #region REQUEST PROPERTIES

        /// <summary>
        /// The array may hold several wrappers, but only the one at index is read on each entry.
        /// </summary>
        [ActionSection("Request Properties")]

        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.UserDataRecord))]
        [Tooltip("Array of User Data Records.")]
        public FsmArray userDatas;
        /// <summary>
        /// Zero-based. With three records, 0 to 2 are valid, and 3 throws IndexOutOfRangeException
        /// before any output is written.
        /// </summary>
        [Tooltip("The index of the item requested from the Cart Items.")]
        public FsmInt index;

        #endregion

        #region RESPONSE PROPERTIES

        [ActionSection("Response Properties")]
        [Tooltip("Data stored for the specified group data key. (Read Only)")]
        public FsmString value;
        [Tooltip("Timestamp for when this data was last updated. (Read Only)")]
        public FsmString lastUpdated;
        [Tooltip("Indicates whether this data can be read by all users (public) or only members of the group (private). (Read Only)")]
        [ObjectType(typeof(UserDataPermission))]
        public FsmEnum permission;

        /// <summary>
        /// Receives the same wrapper object taken from the array, not a copy, so later changes made
        /// through either variable act on one object.
        /// </summary>
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(WeltaLin.ClientModels.UserDataRecord))]
        [Tooltip("Store the current User Data Info. Only the current index is stored in this array.")]
        public FsmObject storeUserData;

        #endregion

        #region MISC PROPERTIES

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        public override void OnEnter()
        {
            // The index must lie between 0 and the array length minus one; the array indexer does
            // no clamping. An element that is not a WeltaLin UserDataRecord becomes null through
            // "as".
            WeltaLin.ClientModels.UserDataRecord currentUserData = userDatas.Values[index.Value] as WeltaLin.ClientModels.UserDataRecord;
            // Throws if the element was of another type, because the cast above leaves
            // currentUserData null.
            PlayFab.ClientModels.UserDataRecord dataRecord = currentUserData.userDataRecord;

            value.Value = dataRecord.Value;
            lastUpdated.Value = dataRecord.LastUpdated.ToString();
            permission.Value = dataRecord.Permission.Value;

            // Written after the three outputs, so if any read above throws, this variable keeps
            // its previous value.
            storeUserData.Value = currentUserData;

            Finish();
        }
    }

    /// <summary>
    /// Retrieves the Virtual Currency Time properties.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the Virtual Currency Time properties.")]
    public class PVUEActionsClientGetVirtualCurrencyRechargeTimeProperties : FsmStateAction
    {
        #region REQUEST PROPERTIES

        /// <summary>
        /// Holds one wrapper object, and OnEnter reads a single recharge entry from it.
        /// </summary>
        [ActionSection("Request Properties")]

        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(WeltaLin.ClientModels.VirtualCurrencyRechargeTime))]
        [Tooltip("Array of Recharge Time values for virtual currencies.")]
        public FsmObject VirtualCurrencyRechargeTime;

        #endregion

        #region RESPONSE PROPERTIES

        /// <summary>
        /// The three outputs are a snapshot taken when the state is entered. secondsToReCharge does
        /// not count down afterwards, so re-enter the state to refresh it.
        /// </summary>
        [ActionSection("Response Properties")]
        [Tooltip("Time remaining (in seconds) before the next recharge increment of the virtual currency. (Read Only)")]
        public FsmInt secondsToReCharge;
        [Tooltip("Server timestamp in UTC indicating the next time the virtual currency will be incremented. (Read Only)")]
        public FsmString rechargeTime;
        [Tooltip("Maximum value to which the regenerating currency will automatically increment. Note that it can exceed this value through use of the AddUserVirtualCurrency API call. However, it will not regenerate automatically until it has fallen below this value. (Read Only)")]
        public FsmInt rechargeMax;

        #endregion

        #region MISC PROPERTIES

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        /// <summary>
        /// The only step that waits is the cast. Everything else is a direct copy, so the action
        /// never spans more than one frame.
        /// </summary>
        public override void OnEnter()
        {
            // The variable must hold a WeltaLin VirtualCurrencyRechargeTime wrapper, or the cast
            // yields null and the next line throws.
            WeltaLin.ClientModels.VirtualCurrencyRechargeTime rechargeTimeData = (VirtualCurrencyRechargeTime.Value as WeltaLin.ClientModels.VirtualCurrencyRechargeTime);

            PlayFab.ClientModels.VirtualCurrencyRechargeTime recharge = rechargeTimeData.virtualCurrencyRechargeTime;
            secondsToReCharge.Value = recharge.SecondsToRecharge;
            // The UTC timestamp becomes culture-formatted text here, so secondsToReCharge is the
            // value to use for timers or comparisons.
            rechargeTime.Value = recharge.RechargeTime.ToString();
            rechargeMax.Value = recharge.RechargeMax;

            Finish();

        }
    }


    /// <summary>
    /// Retrieves the Virtual Current Recharge Time properties using given index.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the Virtual Current Recharge Time properties using given index.")]
    public class PVUEActionsClientGetVirtualCurrencyRechargeTimePropertiesFromIndex : FsmStateAction
    {
        #region REQUEST PROPERTIES

        /// <summary>
        /// Elements are read by position only. Their order is whatever the action that filled the
        /// array produced.
        /// </summary>
        [ActionSection("Request Properties")]

        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.VirtualCurrencyRechargeTime))]
        [Tooltip("Array of Recharge Time values for virtual currencies.")]
        public FsmArray VirtualCurrencyRechargeTime;
        /// <summary>
        /// Zero-based, and it must be less than the array length. For example, with two currencies
        /// only 0 and 1 are valid.
        /// </summary>
        [Tooltip("The index of the value in the array.")]
        public FsmInt index;

        #endregion

        #region RESPONSE PROPERTIES

        [ActionSection("Response Properties")]
        [Tooltip("Time remaining (in seconds) before the next recharge increment of the virtual currency. (Read Only)")]
        public FsmInt secondsToReCharge;
        [Tooltip("Server timestamp in UTC indicating the next time the virtual currency will be incremented. (Read Only)")]
        public FsmString rechargeTime;
        [Tooltip("Maximum value to which the regenerating currency will automatically increment. Note that it can exceed this value through use of the AddUserVirtualCurrency API call. However, it will not regenerate automatically until it has fallen below this value. (Read Only)")]
        public FsmInt rechargeMax;

        /// <summary>
        /// Receives the picked wrapper itself, which is the object type the single-entry action
        /// above expects as input.
        /// </summary>
        [UIHint(UIHint.Variable)]
        [ObjectType( typeof(WeltaLin.ClientModels.VirtualCurrencyRechargeTime))]
        [Tooltip("Store the current Virtual Currency Recharge Time Info.")]
        public FsmObject storeVirtualCurrentTime;

        #endregion

        #region MISC PROPERTIES

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        /// <summary>
        /// Same steps as the single-entry action, with the array lookup in front.
        /// </summary>
        public override void OnEnter()
        {
            // The index must be inside the array bounds, and the element must be the WeltaLin
            // wrapper type, or rechargeTimeData is null.
            WeltaLin.ClientModels.VirtualCurrencyRechargeTime rechargeTimeData = VirtualCurrencyRechargeTime.Values[index.Value] as WeltaLin.ClientModels.VirtualCurrencyRechargeTime;
            PlayFab.ClientModels.VirtualCurrencyRechargeTime recharge = rechargeTimeData.virtualCurrencyRechargeTime;
            secondsToReCharge.Value = recharge.SecondsToRecharge;
            rechargeTime.Value = recharge.RechargeTime.ToString();
            rechargeMax.Value = recharge.RechargeMax;

            // Written after the outputs, so it always refers to the element whose values were just
            // copied.
            storeVirtualCurrentTime.Value = rechargeTimeData;

            Finish();
        }
    }
}
