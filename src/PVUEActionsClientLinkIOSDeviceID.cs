/*
 * Links this iOS device to the signed-in PlayFab account, using device details that Unity's
 * SystemInfo reports. A success finishes the action, while a failure stores the error text and
 * fires errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using HutongGames.PlayMaker.Actions;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Links the vendor-specific iOS device identifier to the user's PlayFab account.")]
	public class PVUEActionsClientLinkIOSDeviceID : FsmStateAction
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
			// The ID, OS string and model are all read from SystemInfo when OnEnter runs. Nothing
			// is taken from FSM variables.
			PlayFabClientAPI.LinkIOSDeviceID(new LinkIOSDeviceIDRequest() 
			{
				DeviceId =  SystemInfo.deviceUniqueIdentifier,
				OS = SystemInfo.operatingSystem,
				DeviceModel = SystemInfo.deviceModel
			},
			result =>
			{
				if (log)
				{
					Debug.Log("PVUELog - Linking iOS Device ID was successful (Client)!");
				}
				
				Finish();
			},
			errorCall =>
			{
				// This is logged even with log off. Finish is not called on failure, so errorEvent
				// decides what happens next.
				Debug.Log("PVUELog - There was an error Linking iOS Device ID (Client)! The error is: '" + errorCall.Error + "'!");
				error.Value = errorCall.Error.ToString();
				Fsm.Event(errorEvent);
			});
		}
	}
}
