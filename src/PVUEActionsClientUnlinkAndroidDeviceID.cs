/*
 * Removes an Android device identifier from the signed-in user's PlayFab account. The optional
 * androidDeviceID input is passed through unchanged. Success calls Finish; failure writes the
 * error code name to error and sends errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Unlinks the related Android device identifier from the user's PlayFab account.")]
	public class PVUEActionsClientUnlinkAndroidDeviceID : FsmStateAction 
	{
		[ActionSection("Request Properties")]
		[Tooltip("Android device identifier for the user's device. If not specified, the most recently signed in Android Device ID will be used.")]
		public FsmString androidDeviceID;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;
		
		public override void OnEnter()
		{
			PlayFabClientAPI.UnlinkAndroidDeviceID(new UnlinkAndroidDeviceIDRequest()
			{
				// Optional
				AndroidDeviceId = androidDeviceID.Value
			}, (result) =>
				{
				    if (log)
					{
						Debug.Log("PVUELog - Unlinking Android Device ID was successful (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Unlinking Android Device ID (Client)! The error is: '" + errorCall.Error + "'!");
					// error is written only on failure and never cleared on success, so a value
					// from an earlier failed run can still be there.
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
		}
	}
}
