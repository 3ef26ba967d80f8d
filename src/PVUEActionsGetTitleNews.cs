/*
 * Fetches up to count of the title's latest news entries from PlayFab into an FSM object array.
 * Reset gives count its default of 10. OnEnter sends the request asynchronously. On success each
 * SDK news item is wrapped in a new ScriptableObject, stored in titleNews, and the action
 * finishes. On failure error is set and errorEvent is sent without finishing.
 */
using HutongGames.PlayMaker;
using PlayFab.ClientModels;
using WeltaLin.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
    [Tooltip("Retrieves the title news feed, as configured in the developer portal.")]
    public class PVUEActionsGetTitleNews : FsmStateAction
    {
        [ActionSection("Request Properties")]
		[Tooltip("Limits the results to the last n entries. Defaults to 10 if not set.")]
        public FsmInt count;

		[ActionSection("Response Properties")]
        [Tooltip("Array of news items. (Read Only)")]
        [UIHint(UIHint.Variable)]
        [ArrayEditor(typeof(WeltaLin.ClientModels.TitleNewsItem))]
        public FsmArray titleNews;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;

        /// <summary>
        /// PlayMaker calls Reset when the action is reset in the editor. Setting 10 here makes the
        /// default the tooltip describes explicit in the action's own value.
        /// </summary>
        public override void Reset()
        {
            count.Value = 10;
        }

        public override void OnEnter()
        {
            // count is sent as it is. Zero or negative values are not checked or clamped here.
            PlayFab.PlayFabClientAPI.GetTitleNews(new GetTitleNewsRequest()
            {
                Count = count.Value,
            }, result =>
			{
                // The wrappers keep server order, so titleNewsItems[i] wraps result.News[i]. No
                // news gives an empty array.
                WeltaLin.ClientModels.TitleNewsItem[] titleNewsItems = new WeltaLin.ClientModels.TitleNewsItem[result.News.Count];
                for (int i = 0; i < result.News.Count; i++)
                {
                    titleNewsItems[i] = UnityEngine.ScriptableObject.CreateInstance<WeltaLin.ClientModels.TitleNewsItem>();
                    titleNewsItems[i].titleNewsItem = result.News[i];
                }
                // The previous array is replaced as a whole, not appended to.
                titleNews.Values = titleNewsItems;
				if (log == true)
                {
                    UnityEngine.Debug.Log("PVUELog - Getting Title News Items was successful (Client)!");
                }
                Finish();
            }, errorCall =>
            {
                // This is logged even with log off. The state waits for errorEvent to move on.
                UnityEngine.Debug.Log("PVUELog - There was an error Getting Title News Items (Client)! The error is: '" + errorCall.Error + "'!");
                error.Value = errorCall.Error.ToString();
                Fsm.Event(errorEvent);
            }, null, null);
        }
    }
}
