/*
 * Reads the display name and description of one item from a catalog array that GetCatalogItems
 * filled, then finishes at once without calling the server.
 */
using HutongGames.PlayMaker;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the Item Catalog Displayed To Players properties using given index.")]
    public class PVUEActionsClientGetDisplayedFromCatalogItemsIndex : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CatalogItem))]
        [Tooltip("Which catalog is being requested?")]
        public FsmArray catalog;

		[Tooltip("The index of the item requested from the Catalog.")]
		public FsmInt index;

        [ActionSection("Response Properties")]
        [Tooltip("Unique identifier for this item. (Read Only)")]
        public FsmString displayName;
        [Tooltip("Class to which the item belongs. (Read Only)")]
        public FsmString description;

        public override void OnEnter()
        {
            // index must be within 0 to Length-1 and the entry must be a CatalogItem wrapper.
            // Otherwise the indexing throws, or the as-cast yields null and the .catalogItem
            // access throws, and Finish is never reached.
            PlayFab.ClientModels.CatalogItem itemDisplay = (catalog.Values[index.Value] as WeltaLin.ClientModels.CatalogItem).catalogItem;

            displayName.Value = itemDisplay.DisplayName;
			description.Value = itemDisplay.Description;
			
			Finish();
        }
    }
}
