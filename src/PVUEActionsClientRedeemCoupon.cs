/*
 * Redeems a coupon code through PlayFab's client API as a PlayMaker state action. OnEnter sends
 * the code and optional catalog version. On success, each granted item is wrapped in a new
 * ScriptableObject, the array is stored and the action finishes. On failure the error text is
 * saved and errorEvent is sent.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PlayFab;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Adds the virtual goods associated with the coupon to the user's inventory. Coupons can be generated via the Promotions->Coupons tab in the PlayFab Game Manager.
    /// </summary>
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Adds the virtual goods associated with the coupon to the user's inventory. Coupons can be generated via the Promotions->Coupons tab in the PlayFab Game Manager.")]
    public class PVUEActionsClientRedeemCoupon : FsmStateAction
    {
        #region Fields

        // Request Properties

        [ActionSection("Request Properties")]

        [RequiredField]
        [Tooltip("Generated coupon code to redeem.")]
        public FsmString couponCode;

        /// <summary>
        /// Optional, and forwarded into the request without any change.
        /// </summary>
        [Tooltip("Catalog version of the coupon.")]
        public FsmString catalogVersion;

        // Response Properties

        [ActionSection("Response Properties")]

        [Tooltip("Items granted to the player as a result of redeeming the coupon. (Read Only)")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.ItemInstance))]
        public FsmArray grantedItems;

        // Misc. Properties

        [ActionSection("Miscellaneous Properties")]

        [Tooltip("Gets the error string fired.")]
        public FsmString error;

        [Tooltip("Turn on the provide the debug info.")]
        public bool log;

        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        #endregion

        /// <summary>
        /// The request returns at once. grantedItems keeps its old contents until the success
        /// callback fires.
        /// </summary>
        public override void OnEnter()
        {
            PlayFabClientAPI.RedeemCoupon(new RedeemCouponRequest
            {
                CouponCode = couponCode.Value,       // Required
                CatalogVersion = catalogVersion.Value
            },
            (RedeemCouponResult result) =>
            {
                // Sized from the reply, so a coupon granting no items stores a zero-length array.
                WeltaLin.ClientModels.ItemInstance[] itemInstanceArray = new WeltaLin.ClientModels.ItemInstance[result.GrantedItems.Count];

                for (int i = 0; i < result.GrantedItems.Count; i++)
                {
                    // Each granted item gets its own ScriptableObject so the FsmArray, typed to
                    // the wrapper class, can hold it.
                    itemInstanceArray[i] = ScriptableObject.CreateInstance<WeltaLin.ClientModels.ItemInstance>();
                    itemInstanceArray[i].itemInstance = result.GrantedItems[i];
                }

                grantedItems.Values = itemInstanceArray;

                if (log)
                {
                    Debug.Log("PVUELog - Redeeming Coupon was successful (Client)!");
                }

                // Runs only after grantedItems has been replaced.
                Finish();
            },
            (PlayFabError errorCall) =>
            {
                // Logged whether or not log is set. The action is not finished on this path, so
                // errorEvent must carry the FSM onward.
                Debug.Log("PVUELog - There was an error Redeeming Coupon (Client)! The error is: '" + errorCall.Error + "'!");

                error.Value = errorCall.Error.ToString();

                Fsm.Event(errorEvent);
            });
        }
    }
}
