// The scenes the example can build: each class under Scenes has a Name and a static Build().
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class SceneRegistry
{
    static IEnumerable<Type> All() => typeof(SceneRegistry).Assembly.GetTypes()
        .Where(t => t.Namespace == "Scenes" && t.GetField("Name") != null && t.GetMethod("Build") != null);

    public static IEnumerable<string> Names() => All().Select(t => (string)t.GetField("Name").GetValue(null));

    public static void RegisterAll()
    {
        foreach (Type t in All())
        {
            MethodInfo build = t.GetMethod("Build");
            Host.RegisterScene((string)t.GetField("Name").GetValue(null), () => build.Invoke(null, null));
        }
    }
}
