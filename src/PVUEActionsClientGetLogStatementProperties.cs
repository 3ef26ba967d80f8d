/*
 * Copies the level, message and data of one PlayFab log statement into PlayMaker variables. The
 * input holds a wrapper whose logStatement field carries the PlayFab object. The action finishes
 * in the same frame.
 */
namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("P-VUE (PlayFab Visual Unity Extensions) - Connected API")]
	[Tooltip("Retrieves the Log statement.")]
	public class PVUEActionsClientGetLogStatementProperties : FsmStateAction
	{
        
        [ActionSection("Request Properties")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("The log statement.")]
        [ObjectType(typeof(WeltaLin.ClientModels.LogStatement))]
        public FsmObject logStatement;

        [ActionSection("Response Properties")]
        [Tooltip("'Debug', 'Info', or 'Error'")]
        public FsmString level;
        public FsmString message;
        [Tooltip("Optional object accompanying the message as contextual information.")]
        public FsmObject data;

        [ActionSection("Miscellaneous Properties")]
        [Tooltip("Gets the error string fired.")]
        public FsmString error;
        [Tooltip("Turn on the provide the debug info.")]
        public bool log;
        [Tooltip("Fire this event when a Login error is received.")]
        public FsmEvent errorEvent;


        public override void OnEnter()
		{

            // If the variable holds another type, the cast gives null and the next line throws
            // before any output is set.
            WeltaLin.ClientModels.LogStatement logStatementData = logStatement.Value as WeltaLin.ClientModels.LogStatement;
            PlayFab.ClientModels.LogStatement determinedLogStatement = logStatementData.logStatement;

            // Level and Message are copied as they are; null strings pass through to the outputs.
            level.Value = determinedLogStatement.Level;
            message.Value = determinedLogStatement.Message;
            // Data that is not a UnityEngine.Object cannot be held by the variable and gives null.
            data.Value = determinedLogStatement.Data as UnityEngine.Object;

            // The error output and errorEvent are not used, so nothing signals a failure except an
            // exception.
            Finish();

        }

	}
}
