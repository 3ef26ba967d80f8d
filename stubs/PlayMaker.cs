// Stand-in for PlayMaker (HutongGames.PlayMaker), the host that runs the actions: the variables,
// attributes and base class that src/ uses, and PlayMaker's part in running one state (fresh
// variables for an added action, Reset(), OnEnter(), and a record of Finish() and the events fired).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace HutongGames.PlayMaker
{
    public class FsmString
    {
        public string Value = "";

        public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
    }

    public class FsmInt
    {
        public int Value;

        public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
    }

    public class FsmBool
    {
        public bool Value;

        public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
    }

    public class FsmFloat
    {
        public float Value;

        public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
    }

    public class FsmObject
    {
        public UnityEngine.Object Value;
    }

    public class FsmEnum
    {
        public Enum Value;
    }

    /// <summary>Holds the array it is given as it is, so a string[] stays a string[].</summary>
    public class FsmArray
    {
        public object[] Values = new object[0];

        public int Length { get { return Values.Length; } }

        public string[] stringValues
        {
            get { return Values as string[]; }
            set { Values = value; }
        }
    }

    public class FsmEvent
    {
        public FsmEvent(string name) { Name = name; }

        public string Name { get; private set; }
    }

    public class FsmOwnerDefault
    {
    }

    public enum VariableType { Int, String, Object }

    public enum UIHint { Variable, FsmArray }

    /// <summary>One state machine: the events its actions fired, in order.</summary>
    public class Fsm
    {
        public readonly List<FsmEvent> EventsFired = new List<FsmEvent>();

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent != null) { EventsFired.Add(fsmEvent); }
        }
    }

    /// <summary>One state of an FSM and its actions, run as PlayMaker runs it.</summary>
    public class FsmState
    {
        static readonly Type[] VariableTypes = { typeof(FsmString), typeof(FsmInt), typeof(FsmBool), typeof(FsmFloat), typeof(FsmObject), typeof(FsmEnum), typeof(FsmArray) };

        public FsmState(Fsm fsm) { Fsm = fsm; }

        public Fsm Fsm { get; private set; }

        public readonly List<FsmStateAction> Actions = new List<FsmStateAction>();

        /// <summary>
        /// Gives every unset variable field a fresh variable, as the editor does (an FsmEnum holds the
        /// first value of its ObjectType, an FsmArray an empty array of its ArrayEditor type, an FsmString ""),
        /// and every unset plain array an empty array, then Reset().
        /// </summary>
        public T AddAction<T>(T action) where T : FsmStateAction
        {
            foreach (FieldInfo field in action.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (Array.IndexOf(VariableTypes, field.FieldType) >= 0 && field.GetValue(action) == null)
                {
                    object variable = Activator.CreateInstance(field.FieldType);
                    ObjectType objectType = field.GetCustomAttribute<ObjectType>();
                    if (variable is FsmEnum && objectType != null && objectType.Type.IsEnum)
                    {
                        ((FsmEnum)variable).Value = (Enum)Activator.CreateInstance(objectType.Type);
                    }
                    ArrayEditorAttribute arrayEditor = field.GetCustomAttribute<ArrayEditorAttribute>();
                    if (variable is FsmArray && arrayEditor != null && !arrayEditor.ElementType.IsValueType)
                    {
                        ((FsmArray)variable).Values = (object[])Array.CreateInstance(arrayEditor.ElementType, 0);
                    }
                    field.SetValue(action, variable);
                }
                else if (field.FieldType.IsArray && field.GetValue(action) == null)
                {
                    field.SetValue(action, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
            }
            action.Fsm = Fsm;
            action.Reset();
            Actions.Add(action);
            return action;
        }

        public void Enter()
        {
            foreach (FsmStateAction action in Actions)
            {
                action.Finished = false;
                action.OnEnter();
            }
        }
    }

    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; set; }

        public bool Finished { get; set; }

        public virtual void Reset() { }

        public virtual void OnEnter() { }

        public void Finish() { Finished = true; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ActionCategory : Attribute
    {
        public ActionCategory(string category) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class ActionSection : Attribute
    {
        public ActionSection(string section) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RequiredField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ArrayEditorAttribute : Attribute
    {
        public ArrayEditorAttribute(VariableType type, string name = "", int fixedSize = 0, int minSize = 0, int maxSize = 65536) { ElementType = type == VariableType.String ? typeof(string) : typeof(object); }

        public ArrayEditorAttribute(Type type, string name = "", int fixedSize = 0, int minSize = 0, int maxSize = 65536) { ElementType = type; }

        /// <summary>The type of the array that the editor gives the variable.</summary>
        public Type ElementType { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ObjectType : Attribute
    {
        public ObjectType(Type type) { Type = type; }

        public Type Type { get; private set; }
    }
}

namespace HutongGames.PlayMaker.Ecosystem.Utils
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ArrayEditor : ArrayEditorAttribute
    {
        public ArrayEditor(VariableType type) : base(type) { }

        public ArrayEditor(Type type) : base(type) { }
    }
}
