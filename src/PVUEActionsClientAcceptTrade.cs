/*
 * Accepts another player's open PlayFab trade from a PlayMaker state. OnEnter builds the request
 * from the offering player, the trade ID and the accepting side's item instance IDs, then calls
 * the client API, which answers later through one of two callbacks. On success the returned trade
 * is wrapped in a new ScriptableObject and stored in tradeInfo, and then the action finishes. On
 * failure the error text goes to error and errorEvent is sent, but Finish is not called.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Accepts an open trade. If the call is successful, the offered and accepted items will be swapped between the two players' inventories.")]
    public class PVUEActionsClientAcceptTrade : FsmStateAction
    {
        [ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("Player who opened the trade.")]
		public FsmString offeringPlayerID;
		[RequiredField]
		[Tooltip("Trade identifier.")]
		public FsmString tradeID;
		
		/// <summary>
		/// OnEnter casts every entry with "as string", so any entry that is not a string is sent as
		/// null.
		/// </summary>
		[ArrayEditor(VariableType.String)]
		[Tooltip("Items from the accepting player's or guild's inventory in exchange for the offered items in the trade. In the case of a gift, this will be null.")]
		public FsmArray acceptedInstanceIds;

        [ActionSection("Response Properties")]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(WeltaLin.ClientModels.TradeInfo))]
		[Tooltip("Details about trade which was just accepted. (Read Only)")]
        public FsmObject tradeInfo;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
			// Each value is read as a string. An empty array sends an empty list rather than
			// null, although the tooltip says a gift uses null.
			List<string> acceptedIds = new List<string>(System.Array.ConvertAll(acceptedInstanceIds.Values, value => value as string));
			
            PlayFab.PlayFabClientAPI.AcceptTrade(new AcceptTradeRequest()
            {
                OfferingPlayerId = offeringPlayerID.Value,
                TradeId = tradeID.Value,
                AcceptedInventoryInstanceIds = acceptedIds,
            }, result =>
            {
                // The FSM object variable holds a Unity object, so the SDK's trade model is
                // wrapped in a fresh TradeInfo instance on each success and replaces whatever
                // tradeInfo held before.
                WeltaLin.ClientModels.TradeInfo tradeFound = UnityEngine.ScriptableObject.CreateInstance<WeltaLin.ClientModels.TradeInfo>();
                tradeFound.tradeInfo = result.Trade;
                tradeInfo.Value = tradeFound;
                if (log == true)
                {
                    UnityEngine.Debug.Log("PVUELog - Accepting Trade was successful (Client)!");
                }
                // Finish runs only inside the success callback, so the state stays active until
                // the server answers.
                Finish();
            }, errorCall =>
            {
                // This error log is written whether or not log is on; only the success message
                // depends on log.
                UnityEngine.Debug.Log("PVUELog - There was an error Accepting Trade (Client)! The error is: '" + errorCall.Error + "'!");
                // The error text is stored before the event is sent, so states entered through
                // errorEvent can already read it.
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }, null, null);
        }
    }
}
