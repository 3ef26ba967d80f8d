/*
 * Selects one log statement wrapper from a PlayMaker array by index and copies its level, message
 * and data into output variables. It also stores the selected wrapper in storeLogStatement so
 * later actions can use that entry directly. The action finishes in the same frame it starts.
 */
namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
	[Tooltip("Retrieves the Log Statement properties using given index.")]
	public class PVUEActionsClientGetLogStatementPropertiesFromIndex : FsmStateAction
	{

        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("The log statements.")]
        [ArrayEditor(typeof(WeltaLin.ClientModels.LogStatement))]
        public FsmArray logStatements;
        [Tooltip("The index of the item requested from the Payment Options.")]
        public FsmInt index;

        [ActionSection("Response Properties")]
        [Tooltip("'Debug', 'Info', or 'Error'")]
        public FsmString level;
        public FsmString message;
        [Tooltip("Optional object accompanying the message as contextual information.")]
        public FsmObject data;

        [UIHint(UIHint.Variable)]
        [Tooltip("Store the current Log Statement Info.")]
        [ObjectType(typeof(WeltaLin.ClientModels.LogStatement))]
        public FsmObject storeLogStatement;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;


        public override void OnEnter()
		{

            // The index must be between zero and the array length minus one. A slot of another
            // type turns into null and is dereferenced on the next line.
            WeltaLin.ClientModels.LogStatement logStatementData = logStatements.Values[index.Value] as WeltaLin.ClientModels.LogStatement;
            PlayFab.ClientModels.LogStatement determinedLogStatement = logStatementData.logStatement;

            level.Value = determinedLogStatement.Level;
            message.Value = determinedLogStatement.Message;
            // Data that is not a UnityEngine.Object cannot be held by the variable and gives null.
            data.Value = determinedLogStatement.Data as UnityEngine.Object;

            // The stored value is the same wrapper held in the array, so later actions that read
            // storeLogStatement see that very object.
            storeLogStatement.Value = logStatementData;

            // Finish is reached only when the lookup and the copies above did not throw.
            Finish();

        }

	}
}
