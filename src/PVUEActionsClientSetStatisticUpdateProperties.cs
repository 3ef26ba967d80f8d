namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Fills the response array from three parallel inspector arrays indexed together, so values
	/// must be at least as long as statisticNames or the loop throws; a name without a version
	/// sends no version. Runs synchronously
	/// and makes no service call, and errorEvent is never fired here.
	/// </summary>
	[ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
	[Tooltip("Sets the Request Properties of the Statistic Update.")]
	public class PVUEActionsClientSetStatisticUpdateProperties : FsmStateAction
	{
		[ActionSection("Request Properties")]
		[RequiredField]
		[Tooltip("Unique name of the statistic.")]
		public FsmString[] statisticNames;
		[RequiredField]
		[Tooltip("Statistic value for the player.")]
		public FsmInt[] values;
		[Tooltip("For updates to an existing statistic value for a player, the version of the statistic when it was loaded. Null when setting the statistic value for the first time.")]
		public FsmInt[] versions;

		[ActionSection("Response Properties")]
		[UIHint(UIHint.Variable)]
		[Tooltip("Statistics to return.")]
		[ArrayEditor(typeof(WeltaLin.ClientModels.StatisticUpdate))]
		public FsmArray statistics;

		[ActionSection("Miscellaneous Properties")]
		[Tooltip("Gets the error string fired.")]
		public FsmString error;
		[Tooltip("Turn on the provide the debug info.")]
		public bool log;
		[Tooltip("Fire this event when a Login error is received.")]
		public FsmEvent errorEvent;

		public override void OnEnter()
		{
			// Trying to do this from https://api.playfab.com/members/ClientModels/StatisticUpdate/ as JSON Object
			var statisticUpdates = new System.Collections.Generic.List<PlayFab.ClientModels.StatisticUpdate>();
			// Check how many are need to be loaded
			for (int i = 0; i < statisticNames.Length; i++)
			{
				// Populate statisticUpdates from the appropriate values
				statisticUpdates.Add(new PlayFab.ClientModels.StatisticUpdate());
				statisticUpdates[i].StatisticName = statisticNames[i].Value;
				// Convert.ToUInt32 throws OverflowException on a negative version. A name past the
				// end of versions sends null, the "first time" case in the tooltip.
				statisticUpdates[i].Version = i < versions.Length ? System.Convert.ToUInt32(versions[i].Value) : (uint?)null;
				statisticUpdates[i].Value = values[i].Value;
			}
			// Check how many are need to be loaded
			var statisticWrappers = new WeltaLin.ClientModels.StatisticUpdate[statisticUpdates.Count];
			for (int i = 0; i < statisticUpdates.Count; i++)
			{
				// Each entry is a new ScriptableObject created per run; the action does not
				// destroy earlier ones.
				statisticWrappers[i] = UnityEngine.ScriptableObject.CreateInstance<WeltaLin.ClientModels.StatisticUpdate>();
				statisticWrappers[i].statisticUpdate = statisticUpdates[i];
			}
			// Replaces the whole array, so an empty statisticNames leaves the variable with zero
			// entries.
			statistics.Values = statisticWrappers;
			Finish(); // Close the action
		}
	}
}
