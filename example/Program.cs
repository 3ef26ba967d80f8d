// The start: plays PlayMaker's part for one short FSM, the way a user's state machine would run it.
// Each state holds one real action of src/; the variables that two states share are the same
// instances, and an action's finish moves the FSM on to the next state.
using System;
using System.Reflection;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

static class Program
{
    static readonly Fsm fsm = new Fsm();

    static int Main()
    {
        var titleId = new FsmString { Value = "EXAMPLE" };
        var playFabId = new FsmString();

        bool ran =
            Enter("Set Title", new PVUEActionsClientSetTitleID(), a => a.titleID = titleId) &&
            Enter("Sign In", new PVUEActionsClientLoginWithCustomID(), a =>
            {
                a.titleID = titleId;
                a.customID.Value = "example-player";
                a.createAccount.Value = true;
                a.playFabID = playFabId;
                a.newAccount = new FsmEvent("newAccount");
                a.existingAccount = new FsmEvent("existingAccount");
                a.errorEvent = new FsmEvent("error");
            }) &&
            Enter("Save Progress", new PVUEActionsClientUpdateUserData(), a =>
            {
                a.Data_Keys.Values = new[] { "level", "checkpoint" };
                a.Data_Values.Values = new[] { "3", "harbour" };
            }) &&
            Enter("Load Progress", new PVUEActionsClientGetUserData(), a => a.playfabID = playFabId);
        return ran ? 0 : 1;
    }

    /// <summary>Adds the action to a new state, lets the user set it up, enters it and prints it.</summary>
    static bool Enter<T>(string name, T action, Action<T> setUp) where T : FsmStateAction
    {
        var state = new FsmState(fsm);
        state.AddAction(action);
        setUp(action);
        int firedBefore = fsm.EventsFired.Count;
        state.Enter();

        Console.WriteLine("[" + name + "] " + typeof(T).Name + (action.Finished ? " finished" : " did not finish"));
        for (int i = firedBefore; i < fsm.EventsFired.Count; i++)
        {
            Console.WriteLine("  event: " + fsm.EventsFired[i].Name);
        }
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            object variable = field.GetValue(action);
            if (variable is FsmString) { Console.WriteLine("  " + field.Name + " = " + ((FsmString)variable).Value); }
            else if (variable is FsmInt) { Console.WriteLine("  " + field.Name + " = " + ((FsmInt)variable).Value); }
            else if (variable is FsmBool) { Console.WriteLine("  " + field.Name + " = " + ((FsmBool)variable).Value); }
            else if (variable is FsmArray) { Console.WriteLine("  " + field.Name + " = [" + string.Join(", ", Array.ConvertAll(((FsmArray)variable).Values, Show)) + "]"); }
        }
        return action.Finished;
    }

    /// <summary>An array element as text: a stored data record shows its value.</summary>
    static string Show(object element)
    {
        var record = element as WeltaLin.ClientModels.UserDataRecord;
        return record != null ? record.userDataRecord.Value : Convert.ToString(element);
    }
}
