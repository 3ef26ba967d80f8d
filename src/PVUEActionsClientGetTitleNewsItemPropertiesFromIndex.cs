/*
 * Selects one title news item wrapper from a PlayMaker array by index and copies its timestamp,
 * id, title and body into string variables. It then writes the selected wrapper to storeTitleNews
 * so later states can reuse it. All of this happens in OnEnter, which calls Finish at the end, so
 * the action completes in the frame it starts.
 */
using HutongGames.PlayMaker;
using WeltaLin.ClientModels;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// The index counts from zero. For example, index 2 on a five-element titleNews array reads the
    /// third item.
    /// </summary>
    [TooltipAttribute("Retrieves the Title News Item properties using given index."), ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    public class PVUEActionsClientGetTitleNewsItemPropertiesFromIndex : FsmStateAction
    {
        #region Unity Editor Variables

        /// <summary>
        /// Request Properties
        /// </summary>

        [ActionSection("Request Properties"), UIHint(UIHint.Variable)]
        [TooltipAttribute("Which title news item is being requested?")]
        [HutongGames.PlayMaker.Ecosystem.Utils.ArrayEditor(typeof(WeltaLin.ClientModels.TitleNewsItem))]
        public FsmArray titleNews;

        /// <summary>
        /// Title News Item
        /// </summary>
        [TooltipAttribute("The index of the item requested from the Title News.")]
        public FsmInt index;

        // --------------------------------------------------------------------------------
        #region Response Data

        [ActionSection("Response Properties")]

        /// <summary>
        /// Timestamp
        /// </summary>
        [TooltipAttribute("Date and time when the news items was posted. (Read Only)")]
        public FsmString timeStamp;

        /// <summary>
        /// News ID
        /// </summary>
        [TooltipAttribute("Price of this item in virtual currencies and 'RM' (the base Real Money purchase price, in USD pennies). Key in Key-Value pair. (Read Only)")]
        public FsmString newsID;

        /// <summary>
        /// Title
        /// </summary>
        [TooltipAttribute("Price of this item in virtual currencies and 'RM' (the base Real Money purchase price, in USD pennies). Value in Key-Value pair. (Read Only)")]
        public FsmString title;

        /// <summary>
        /// Body
        /// </summary>
        [TooltipAttribute("Override prices for this item for specific currencies. Key in Key-Value pair. (Read Only)")]
        public FsmString body;

        #endregion

        #region Store Data

        /// <summary>
        /// Store Data
        /// </summary>

        /// <summary>
        /// Store Title News Item
        /// </summary>
        [UIHint(UIHint.Variable)]
        [TooltipAttribute("Store the current Title News Item Info.")]
        [ObjectType(typeof(WeltaLin.ClientModels.TitleNewsItem))]
        public FsmObject storeTitleNews;

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Miscellaneous
        /// </summary>

        [ActionSection("Miscellaneous Properties")]

        /// <summary>
        /// Log.
        /// </summary>
        [TooltipAttribute("Turn on the provide the debug info.")]
        public bool log;

        #endregion

        #endregion

        #region Unity Functions

        /// <summary>
        /// Code that runs on entering the state.
        /// </summary>
        public override void OnEnter()
        {
            // index.Value is not checked, so -1 or any value at or above the array length throws.
            // An element of another type becomes null, and the next line then throws.
            var titleNewsData = titleNews.Values[index.Value] as WeltaLin.ClientModels.TitleNewsItem;
            var titleNewsItemPlayfab = titleNewsData.titleNewsItem;

            // The timestamp is written with the value's default ToString, so this action does not
            // set its text format.
            timeStamp.Value = titleNewsItemPlayfab.Timestamp.ToString();
            newsID.Value = titleNewsItemPlayfab.NewsId;
            title.Value = titleNewsItemPlayfab.Title;
            // Body is the last field copied. storeTitleNews below is written only after all four
            // outputs succeed, so an earlier exception leaves it holding its previous object and
            // Finish is never reached.
            body.Value = titleNewsItemPlayfab.Body;

            // Store the object
            storeTitleNews.Value = titleNewsData;
                    
            // End the function
            Finish();
        }

        #endregion
    }
}
