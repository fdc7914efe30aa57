/*
 * Caches created objects and their Types in two static dictionaries keyed by name, with sbyte*
 * overloads that convert native strings and defer to the string versions. A string lookup first
 * checks the object cache, then resolves the Type through Module1.MyGetType and passes it to the
 * Type overload, which creates the object through the type's assembly and stores it under the
 * type's short Name.
 */
using System;
using System.Collections.Generic;



public class CSingle
  {
  public static unsafe  Object GetInstance(sbyte* strType, bool bSingle)
    {
    return GetInstance(new string(strType), bSingle);
    }

  public static Object GetInstance(string strType, bool bSingle)
    {
    if (bSingle)
      {
      if (objs.ContainsKey(strType))
        return objs[strType];
      }

    Type type = Module1.MyGetType(strType);
    if (type != null)
      return GetInstance(type, bSingle);
    else
      return null;
    }

  public static Object GetInstance(Type type, bool bSingle)
    {
    if (bSingle)
      {
      if (objs.ContainsKey(type.Name))
        return objs[type.Name];

      // A null result is returned without being cached, so a later call tries creation again.
      Object instance = type.Assembly.CreateInstance(type.FullName);
      if (instance != null)
        {
        objs.Add(type.Name, instance);
        // The type entry may already exist from SetTypeByName or after Clear removed only the
        // object, hence the check.
        if (!types.ContainsKey(type.Name))
          types.Add(type.Name, type);
        }
      return instance;
      }
    else
      {
      // Non-singleton requests bypass both caches and build a new object on every call.
      return type.Assembly.CreateInstance(type.FullName);
      }
    }

  public static void SetInstance(string strType, Object obj)
    {
    // An existing entry is never replaced and null is ignored, so the first object stored under a
    // name stays until Clear or ClearAll.
    if (!objs.ContainsKey(strType) && obj != null)
      objs.Add(strType, obj);
    }

  public static void ClearAll()
    {
    objs.Clear();
    }

  public static unsafe void Clear(sbyte* strType)
    {
    Clear(new string(strType));
    }

  public static void Clear(string strType)
    {
    if (objs.ContainsKey(strType))
      objs.Remove(strType);
    }

  public static unsafe Type GetTypeByName(sbyte* strType)
    {
    return GetTypeByName(new string(strType));
    }

  public static Type GetTypeByName(string strType)
    {
    if (types.ContainsKey(strType))
      return types[strType];
    return null;
    }

  public static void SetTypeByName(string strType, Type type)
    {
    if (!types.ContainsKey(strType) && type != null)
      types.Add(strType, type);
    }

  static Dictionary<string, Object> objs = new Dictionary<string, Object>();

  /// <summary>
  /// Filled by the singleton path of GetInstance and by SetTypeByName; ClearAll and Clear remove
  /// objects only, leaving this map intact.
  /// </summary>
  static Dictionary<string, Type> types = new Dictionary<string, Type>();
  }
