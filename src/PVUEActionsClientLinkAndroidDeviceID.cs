/*
 * Links the current device to the signed-in PlayFab account. It builds the request from Unity's
 * SystemInfo, then either finishes the action on success or stores the error text and fires
 * errorEvent on failure.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Links the Android device identifier to the user's PlayFab account.")]
	public class PVUEActionsClientLinkAndroidDeviceID : FsmStateAction
	{
		[ActionSection("Miscellaneous Properties")]

		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		/// <summary>
		/// Called when any call enters this action.
		/// </summary>
		public override void OnEnter()
		{
			// All three values are read from SystemInfo when OnEnter runs, so this action has no
			// inputs of its own to configure.
			PlayFabClientAPI.LinkAndroidDeviceID(new LinkAndroidDeviceIDRequest() 
			{
				AndroidDeviceId =  SystemInfo.deviceUniqueIdentifier,
				OS = SystemInfo.operatingSystem,
				AndroidDevice = SystemInfo.deviceModel
			},
			result =>
			{
				if (log)
				{
					Debug.Log("PVUELog - Linking Android Device ID was successful (Client)!");
				}
				
				Finish();
			},
			errorCall =>
			{
				// This failure message is logged whether or not log is set. Finish is not called
				// on this path.
				Debug.Log("PVUELog - There was an error Linking Android Device ID! The error is: '" + errorCall.Error + "'!");
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
