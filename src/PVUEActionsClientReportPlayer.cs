/*
 * Files a report against the player whose PlayFab ID is in reportID, with an optional comment,
 * through the asynchronous PlayFab client API. On success, the server's count of reports still
 * allowed is copied into submissionsRemaining before the action finishes. On failure, the error
 * code name goes into error and errorEvent is sent.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Client")]
	[Tooltip("Submit a report for another player (due to bad bahavior, etc.), so that customer service representatives for the title can take action concerning potentially toxic players.")]
	public class PVUEActionsClientReportPlayer : FsmStateAction 
	{
		[ActionSection("Request Properties")]
		[Tooltip("Unique PlayFab identifier of the reported player.")]
		public FsmString reportID;

		[Tooltip("Optional additional comment by reporting player.")]
		public FsmString comment;

		[ActionSection("Response Properties")]
		[Tooltip("The number of remaining reports which may be filed today. (Read Only)")]
		public FsmInt submissionsRemaining;


		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;

		[Tooltip("Turn on the provide the debug info.")]
		public bool log;

		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;
		
		public override void OnEnter()
		{
			PlayFabClientAPI.ReportPlayer(new ReportPlayerClientRequest()
			{
				// Required
				ReporteeId = reportID.Value,
				// Optional
				Comment = comment.Value
			}, (result) =>
				{
					// This is set before the log line so the message shows the server's count. For
					// example, a result of 4 logs "There are only 4 submissions left".
					submissionsRemaining.Value = result.SubmissionsRemaining;

				    if (log)
					{
						Debug.Log("PVUELog - Reporting Player was succesful! There are only " + submissionsRemaining.Value + " submissions left to use (Client)!");
					}

					Finish();
				}, (errorCall) =>
				{
					// This is logged whether or not log is set, and submissionsRemaining keeps
					// whatever value it held before.
					Debug.Log("PVUELog - There was an error Reporting Player (Client)! The error is: '" + errorCall.Error + "'!");
					error.Value = errorCall.Error.ToString();
					Fsm.Event(errorEvent);
				});
		}
	}
}
