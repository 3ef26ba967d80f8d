/*
 * Sends a PlayFab client request that attributes this install for advertising, built from the iOS
 * advertiser ID and the Android ID held in two FSM string inputs. OnEnter only starts the
 * asynchronous call. The success callback finishes the action. The failure callback stores the
 * error code's name in error and sends errorEvent without calling Finish.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Attributes an install for advertisment.")]
	public class PVUEActionsClientAttributeInstall : FsmStateAction 
	{
		[ActionSection("Request Properties")]
		[Tooltip("The IdentifierForAdvertisers for iOS Devices.")]
		public FsmString idfa;

		[Tooltip("The Android Id for this Android device.")]
		public FsmString androidID;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;
		
		public override void OnEnter()
		{
			// Both IDs are copied into the request as they stand, with no check on either value.
			PlayFabClientAPI.AttributeInstall(new AttributeInstallRequest()
			{
				// Optional
				Idfa = idfa.Value,
				// Optional
				Adid = androidID.Value
			}, (result) =>
				{
				    if (log)
					{
						Debug.Log("PVUELog - Attributing Install was successful (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					// Failures are always logged; the log flag gates only the success message.
					Debug.Log("PVUELog - There was an error Attributing Install (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
		}
	}
}
