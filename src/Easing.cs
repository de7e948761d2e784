using System;
using System.Collections.Generic;
using System.Reflection;

public enum EaseType
{
    Linear,
}

/// <summary>
/// Easing curves; each method is found by the EaseType named in its EaseFunctionAttribute.
/// </summary>
public static class Easing
{
    private static Dictionary<EaseType, MethodInfo> s_functions;

    /// <summary>
    /// value runs from 0 to 1 between start and end.
    /// </summary>
    public static float Excute(EaseType type, float start, float end, float value)
    {
        if (s_functions == null)
        {
            s_functions = new Dictionary<EaseType, MethodInfo>();
            foreach (MethodInfo method in typeof(Easing).GetMethods(BindingFlags.Static | BindingFlags.NonPublic))
            {
                EaseFunctionAttribute attribute = method.GetCustomAttribute<EaseFunctionAttribute>();
                if (attribute != null)
                {
                    s_functions[attribute.Type] = method;
                }
            }
        }
        return (float)s_functions[type].Invoke(null, new object[] { start, end, value });
    }

    [EaseFunction(Type = EaseType.Linear)]
    private static float Linear(float start, float end, float value)
    {
        return start + (end - start) * value;
    }
}
