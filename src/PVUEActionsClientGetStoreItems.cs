/*
 * Fetches the items of one PlayFab store, optionally from a given catalog version, into an FSM
 * object array. OnEnter sends storeID and catalogVersion asynchronously. On success each returned
 * SDK store item is wrapped in a new ScriptableObject, because FSM object arrays hold Unity
 * objects. Success finishes the action. Failure writes error, sends errorEvent and leaves the
 * action unfinished.
 */
using HutongGames.PlayMaker;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves the specified version of the title's catalog of virtual goods, including all defined properties.")]
    public class PVUEActionsClientGetStoreItems : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [RequiredField]
        [Tooltip("Unqiue identifier for the store which is being requested.")]
        public FsmString storeID;

        [Tooltip("Catalog version to store items from. Use default catalog version if null.")]
        public FsmString catalogVersion;

        [ActionSection("Response Properties")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.StoreItem))]
        [Tooltip("Array of items which can be purchased from this store. (Read Only)")]
        public FsmArray store;
        
        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        public override void OnEnter()
        {
            // Both values are passed as they stand, and nothing is checked locally before the
            // call.
            PlayFab.PlayFabClientAPI.GetStoreItems(new GetStoreItemsRequest()
            {
                StoreId = storeID.Value,
                CatalogVersion = catalogVersion.Value,
            }, result =>
            {
                // The result keeps server order, so storeItems[i] wraps result.Store[i]. An empty
                // store gives a zero-length array.
                WeltaLin.ClientModels.StoreItem[] storeItems = new WeltaLin.ClientModels.StoreItem[result.Store.Count];
                for(int i = 0; i < result.Store.Count; i++)
                {
                    storeItems[i] = UnityEngine.ScriptableObject.CreateInstance<WeltaLin.ClientModels.StoreItem>();
                    storeItems[i].storeItem = result.Store[i];
                }
                // This assignment replaces the previous array, so items from an earlier call do
                // not remain.
                store.Values = storeItems;
                if (log == true)
                {
                    UnityEngine.Debug.Log("PVUELog - Getting Store Items was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // This message is printed even with log off, and Finish is not called here.
                UnityEngine.Debug.Log("PVUELog - There was an error Getting Store Items (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }, null, null);
        }
    }
}
