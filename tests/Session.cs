using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as example/ starts it, from fresh statics and fresh PlayerPrefs, with what it
/// prints captured; disposing it checks that no script threw.
/// </summary>
public sealed class Session : IDisposable
{
    static readonly List<KeyValuePair<FieldInfo, object>> statics = Snapshot();
    readonly StringWriter output = new StringWriter();

    public Session(bool start = true)
    {
        foreach (KeyValuePair<FieldInfo, object> field in statics)
            field.Key.SetValue(null, Copy(field.Value));
        Host.Reset();
        Host.Out = output;
        PlayerPrefs.DeleteAll();
        if (start)
            Program.Start();
    }

    /// <summary>Runs typed commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands)
            Commands.Execute(command);
        return output.ToString().Substring(from);
    }

    public string Output
    {
        get { return output.ToString(); }
    }

    public void Dispose()
    {
        Host.Out = Console.Out;
        Assert.Empty(Host.Errors);
    }

    static List<KeyValuePair<FieldInfo, object>> Snapshot()
    {
        List<KeyValuePair<FieldInfo, object>> result = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Type owner in new[] { typeof(Global), typeof(RatingAndroid), typeof(Program) })
            foreach (Type type in owner.Assembly.GetTypes())
            {
                if (type.ContainsGenericParameters)
                    continue;
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsLiteral && !field.IsInitOnly)
                        result.Add(new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null))));
            }
        return result;
    }

    static object Copy(object value)
    {
        if (value is ICloneable && !(value is string))
            return ((ICloneable)value).Clone();
        if (value != null && value.GetType().Namespace == "System.Collections.Generic")
            return Activator.CreateInstance(value.GetType(), value);
        return value;
    }
}
