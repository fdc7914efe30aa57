/*
 * Collects objects in one static array, growing it by one per AddParam; GetParam returns the whole
 * batch and resets it, so the next AddParam starts a fresh batch.
 */
using System;

public class CCustomParam
  {
  public static void AddParam(Object obj)
    {
    if (m_params == null)
      m_params = new Object[1] { obj };
    else
      {
      Array.Resize(ref m_params, m_params.Length + 1);
      m_params[m_params.Length - 1] = obj;
      }
    }
  public static Object[] GetParam()
    {
    Object[] ret=m_params;
    // Null here also means a second GetParam call without new adds returns null.
    m_params = null;
    return ret;
    }
  public static void Clear()
    {
    m_params = null;
    }

  static Object[] m_params = null;
  }
