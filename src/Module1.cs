using System;

/// <summary>
/// Finds a type by its short or full name among the assemblies loaded in the AppDomain.
/// </summary>
public class Module1
  {
  public static Type MyGetType(string strType)
    {
    foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
      {
      foreach (Type type in assembly.GetTypes())
        {
        if (type.Name == strType || type.FullName == strType)
          return type;
        }
      }
    return null;
    }
  }
