/*
 * Asks PlayFab for a pre-signed URL for one content file of the title, chosen by key. OnEnter
 * sends key, httpMethod and thruCDN together in one request. On success, the returned URL is
 * stored in url and the action finishes. On failure, the error code name goes to error and
 * errorEvent is sent instead of finishing. Reset supplies the CDN default before any of this runs.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("This API retrieves a pre-signed URL for accessing a content file for the title. A subsequent HTTP GET to the returned URL will attempt to download the content. A HEAD query to the returned URL will attempt to retrieve the metadata of the content. Note that a successful result does not guarantee the existence of this content - if it has not been uploaded, the query to retrieve the data will fail.")]
	public class PVUEActionsClientGetContentDownloadURL : FsmStateAction
	{
		[ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("Key of the content item to fetch, usually formatted as a path, e.g. images/a.png.")]
		public FsmString key;
		[Tooltip("HTTP method to fetch item - GET or HEAD. Use HEAD when only fetching metadata. Default is GET.")]
		public FsmString httpMethod;
		[Tooltip("True if download through CDN. CDN provides better download bandwidth and time. However, if you want latest, non-cached version of the content, set this to false. Default is true.")]
		public bool thruCDN;

		[ActionSection("Response Properties")]
		[Tooltip("URL for downloading content via HTTP GET or HEAD method. The URL will expire in 1 hour.")]
		public FsmString url;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;
		[Tooltip("Turn on the provide the debug info.")]
		public bool log;
		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		/// <summary>
		/// PlayMaker calls Reset when the action is added or reset in the editor, which gives
		/// thruCDN a starting value of true; without it, the plain bool field would start false.
		/// </summary>
		public override void Reset()
		{
			thruCDN = true;
		}

		/// <summary>
		/// httpMethod is passed through unchanged, with no local check that it holds GET or HEAD.
		/// </summary>
		public override void OnEnter()
		{
			// Trying to do this from https://api.playfab.com/documentation/Client/method/GetContentDownloadUrl, needs no API Settings.
			PlayFab.PlayFabClientAPI.GetContentDownloadUrl(new PlayFab.ClientModels.GetContentDownloadUrlRequest
			{
				Key = key.Value,
				HttpMethod = httpMethod.Value,
				ThruCDN = thruCDN
			}, result =>
			{
				// Only the URL is taken from the result. It is set before Finish so the next state
				// can read it.
				url.Value = result.URL;
				if (log)
					UnityEngine.Debug.Log($"PVUELog - Getting Content Download URL was successful (Client)!");
				Finish(); // Close the action
			}, error =>
			{
				UnityEngine.Debug.Log($"PVUELog - There was an error Getting Content Download URL (Client)! The error is: '{error.Error}'!");
				this.error.Value = error.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
