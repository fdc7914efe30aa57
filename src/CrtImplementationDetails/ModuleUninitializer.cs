/*
 * Runs registered cleanup handlers when the current AppDomain unloads or the process exits. One
 * instance, built by the static constructor, subscribes SingletonDomainUnload to both events;
 * AddHandler pushes handlers onto the inherited Stack, and both methods hold the same lock so
 * registration and invocation don't interleave.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace CrtImplementationDetails
  {
  internal class ModuleUninitializer : Stack
    {
    private static object @lock;

    // Stores the singleton instance of ModuleUninitializer.
    internal static ModuleUninitializer _ModuleUninitializer;

    [SecuritySafeCritical]
    internal void AddHandler(EventHandler handler)
      {
      bool lockTaken = false;

      RuntimeHelpers.PrepareConstrainedRegions();
      try
        {
        RuntimeHelpers.PrepareConstrainedRegions();
        Monitor.Enter(@lock, ref lockTaken);
        // Preparing the delegate now lets it run in the constrained region at unload time.
        RuntimeHelpers.PrepareDelegate(handler);
        this.Push(handler);
        }
      finally
        {
        if (lockTaken)
          {
          Monitor.Exit(@lock);
          }
        }
      }

    [SecurityCritical]
    static ModuleUninitializer()
      {
      // The lock is created before the instance so AddHandler always has a lock to take.
      @lock = new object();
      _ModuleUninitializer = new ModuleUninitializer();
      }
    [SecuritySafeCritical]
    private ModuleUninitializer()
      {
      EventHandler handler = new EventHandler(this.SingletonDomainUnload);
      AppDomain.CurrentDomain.DomainUnload += handler;
      AppDomain.CurrentDomain.ProcessExit += handler;
      }

    // Invokes any registered handlers. 
    [PrePrepareMethod]
    [SecurityCritical]
    void SingletonDomainUnload(Object source, EventArgs arguments)
      {
      bool lockTaken = false;

      RuntimeHelpers.PrepareConstrainedRegions();
      try
        {
        RuntimeHelpers.PrepareConstrainedRegions();
        Monitor.Enter(@lock, ref lockTaken);

        // Stack enumeration yields the most recent push first, so handlers run in reverse order of
        // registration.
        foreach (EventHandler handler in this)
          {
          handler(source, arguments);
          }
        }
      finally
        {
        if (lockTaken)
          {
          Monitor.Exit(@lock);
          }
        }
      }
    }
  }
