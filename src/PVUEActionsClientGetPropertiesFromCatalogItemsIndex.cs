/*
 * Copies one catalog item's identity fields, tags and flags into FSM variables. The item is picked
 * by index from an array that GetCatalogItems filled. No server call is made, so the action
 * finishes in the same call.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    [Tooltip("Retrieves the properties from the Item Catalog.")]
    public class PVUEActionsClientGetPropertiesFromCatalogItemsIndex : FsmStateAction
    {
        [ActionSection("Request Properties")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.CatalogItem))]
        [Tooltip("Which catalog is being requested?")]
        public FsmArray catalog;
        
        [Tooltip("The index of the value in the array.")]
        public FsmInt index;

        [ActionSection("Response Properties")]
        [Tooltip("Unique identifier for this item. (Read Only)")]
        public FsmString itemID;
        [Tooltip("Class to which the item belongs. (Read Only)")]
        public FsmString itemClass;
        [Tooltip("Catalog version for this item. (Read Only)")]
        public FsmString catalogVersion;
        [Tooltip("URL to the item image. For Facebook purchase to display the image on the item purchase page, this must be set to an HTTP URL. (Read Only)")]
        public FsmString itemUrl;
        
        [ArrayEditor(VariableType.String)]
        [Tooltip("List of item tags. (Read Only)")]
        public FsmArray tags;
        
        [Tooltip("If true, then only one item instance of this type will exist and its remaininguses will be incremented instead. RemainingUses will cap out at Int32.Max (2,147,483,647). All subsequent increases will be discarded. (Read Only)")]
        public FsmBool isStackable;
        [Tooltip("If true, then an item instance of this type can be traded between players using the trading APIs. (Read Only)")]
        public FsmBool isTradable;
        [Tooltip("If true, then an item instance of this type can be used to grant a character to a user. (Read Only)")]
        public FsmBool canBecomeCharacter;

        public override void OnEnter()
        {
            // index must be in range and the entry must be a CatalogItem wrapper, or this line
            // throws before any output is written.
            PlayFab.ClientModels.CatalogItem itemProperty = (catalog.Values[index.Value] as WeltaLin.ClientModels.CatalogItem).catalogItem;

            // These string fields are copied as they are. A field the item lacks writes null into
            // its FSM variable.
            itemID.Value = itemProperty.ItemId;
            itemClass.Value = itemProperty.ItemClass;
			catalogVersion.Value = itemProperty.CatalogVersion;
			itemUrl.Value = itemProperty.ItemImageUrl;
			
			// ToArray copies the tag list, so the output array does not alias the model's list.
			// An item without tags gives an empty array.
			tags.Values = itemProperty.Tags != null ? itemProperty.Tags.ToArray() : new string[0];

            // The three flags are copied directly from the model, with no defaults applied here.
            isStackable.Value = itemProperty.IsStackable;
            isTradable.Value = itemProperty.IsTradable;
            canBecomeCharacter.Value = itemProperty.CanBecomeCharacter;
            // Outputs are all set in one pass before Finish, so a later action never sees a partly
            // updated set.
            Finish();
        }
    }
}
