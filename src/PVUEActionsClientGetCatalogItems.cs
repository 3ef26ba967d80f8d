/*
 * Loads a catalog version of the title's virtual goods from PlayFab into an FSM array. OnEnter
 * sends the request asynchronously. The success callback wraps each returned SDK catalog item in a
 * ScriptableObject so the items can live in an FSM object array. The index-based actions elsewhere
 * in this document read items back from that array by position. On failure, error is filled in and
 * errorEvent is sent, and the action does not finish.
 */
using HutongGames.PlayMaker;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves the specified version of the title's catalog of virtual goods, including all defined properties.")]
    public class PVUEActionsClientGetCatalogItems : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [Tooltip("Name of catalog being requested.")]
        public FsmString catalogVersion;
		
        [ActionSection("Response Properties")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CatalogItem))]
        [Tooltip("User statistics for the requested user. (Read Only)")]
        public FsmArray catalog;
        
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
            PlayFab.PlayFabClientAPI.GetCatalogItems(new GetCatalogItemsRequest()
            {
                CatalogVersion = catalogVersion.Value,
            }, result =>
            {
                // There is one wrapper per returned entry, in server order, so array index i
                // matches result.Catalog[i]. An empty catalog gives a zero-length array.
                WeltaLin.ClientModels.CatalogItem[] catalogItems = new WeltaLin.ClientModels.CatalogItem[result.Catalog.Count];
                for (int i = 0; i < result.Catalog.Count; i++)
                {
                    catalogItems[i] = UnityEngine.ScriptableObject.CreateInstance<WeltaLin.ClientModels.CatalogItem>();
                    catalogItems[i].catalogItem = result.Catalog[i];
                }
                // The whole array is replaced and not merged, so items from an earlier call are
                // dropped.
                catalog.Values = catalogItems;
                if (log == true)
                {
                    UnityEngine.Debug.Log("PVUELog - Getting Catalog Items was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // This is logged even when log is off. Finish is not called on this path, so only
                // errorEvent moves the FSM on.
                UnityEngine.Debug.Log("PVUELog - There was an error Getting Catalog Items (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }, null, null);
        }
    }
}
