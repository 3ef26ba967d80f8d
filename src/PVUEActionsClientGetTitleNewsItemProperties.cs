/*
 * Reads a title news item wrapper from a PlayMaker object variable and copies its timestamp, id,
 * title and body into string variables when the state is entered. The wrapper is unwrapped to its
 * inner titleNewsItem, and the four values are written in turn. Finish then ends the action in the
 * same frame. Unlike the index-based variant, this action writes nothing back to a store variable.
 */
using HutongGames.PlayMaker;
using WeltaLin.ClientModels;
using PlayFab.ClientModels;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// OnEnter reads only the titleNews object variable and writes the four Response strings.
    /// </summary>
    [TooltipAttribute("Retrieves the Title News Item properties."), ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
    public class PVUEActionsClientGetTitleNewsItemProperties : FsmStateAction
    {
        #region Unity Editor Variables

        /// <summary>
        /// Request Properties
        /// </summary>

        [ActionSection("Request Properties"), UIHint(UIHint.Variable)]
        [TooltipAttribute("Which title news item is being requested?")]
        [ObjectType(typeof(WeltaLin.ClientModels.TitleNewsItem))]
        public FsmObject titleNews;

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
            // The as cast gives null for an empty variable or for an object of another type. The
            // next line then throws before any output is set.
            var titleNewsData = titleNews.Value as WeltaLin.ClientModels.TitleNewsItem;
            var titleNewsItem = titleNewsData.titleNewsItem;

            // The timestamp is turned into text with the value's default ToString, so this code
            // does not fix its format.
            timeStamp.Value = titleNewsItem.Timestamp.ToString();
            // NewsId, Title and Body are plain string copies. If an earlier line throws, they keep
            // their previous values.
            newsID.Value = titleNewsItem.NewsId;
            title.Value = titleNewsItem.Title;
            body.Value = titleNewsItem.Body;

            // End the function
            Finish();
        }

        #endregion
    }
}
