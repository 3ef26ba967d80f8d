using System;
using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using PlayFab;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PVUE.Tests
{
    /// <summary>
    /// Runs actions as a PlayMaker state does, against an empty in-memory title for each test:
    /// every event field is wired to an event named after it, as a user's FSM would.
    /// </summary>
    public abstract class ActionTest
    {
        protected ActionTest()
        {
            PlayFabTitle.Clear();
        }

        protected static PlayFabTitle Title { get { return PlayFabTitle.Current; } }

        /// <summary>Adds the action to a new state, sets it up as the user would, and enters the state.</summary>
        protected static T Run<T>(Action<T> setUp = null) where T : FsmStateAction, new()
        {
            var state = new FsmState(new Fsm());
            T action = state.AddAction(new T());
            foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(FsmEvent)))
            {
                field.SetValue(action, new FsmEvent(field.Name));
            }
            if (setUp != null) { setUp(action); }
            state.Enter();
            return action;
        }

        /// <summary>Signs in with a custom ID, creating the account the first time; gives its PlayFab ID.</summary>
        protected static string SignIn(string customId)
        {
            return Run<PVUEActionsClientLoginWithCustomID>(a =>
            {
                a.titleID.Value = "T1";
                a.customID.Value = customId;
                a.createAccount.Value = true;
            }).playFabID.Value;
        }

        /// <summary>The names of the events the action fired, in order.</summary>
        protected static string[] Fired(FsmStateAction action)
        {
            return action.Fsm.EventsFired.Select(e => e.Name).ToArray();
        }

        /// <summary>The value of a string variable of the action, by its field name in any case.</summary>
        protected static string Text(FsmStateAction action, string field)
        {
            var variable = (FsmString)action.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).GetValue(action);
            return variable.Value;
        }

        /// <summary>Asserts that the action failed with that error code and did not finish.</summary>
        protected static void AssertFailed(FsmStateAction action, PlayFabErrorCode code)
        {
            Xunit.Assert.False(action.Finished);
            Xunit.Assert.Equal(new[] { "errorEvent" }, Fired(action));
            Xunit.Assert.Equal(code.ToString(), Text(action, "error"));
        }
    }
}
