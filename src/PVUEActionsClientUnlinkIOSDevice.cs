/*
 * Unlinks an iOS device from the signed-in user's PlayFab account, using the running device's
 * identifier and no FSM input for it. Success finishes the action; failure records the error code
 * name and fires errorEvent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Unlinks the related iOS device identifier from the user's PlayFab account.")]
	public class PVUEActionsClientUnlinkIOSDevice : FsmStateAction 
	{
		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;
		
		public override void OnEnter()
		{
			PlayFabClientAPI.UnlinkIOSDeviceID(new UnlinkIOSDeviceIDRequest()
			{
				DeviceId = SystemInfo.deviceUniqueIdentifier
			}, (result) =>
			   {
				    if (log)
					{
						Debug.Log("PVUELog - Unlinking iOS Device was successful (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					Debug.Log("PVUELog - There was an error Unlinking iOS Device (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
		}
	}
}
