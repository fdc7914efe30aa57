/*
 * The constructor builds two strings, one Chinese and one English, each describing the program's
 * layering: the C# main window passes events to an unmanaged C++ logic module, whose results
 * return to the window through a managed C++/CLI wrapper.
 */
namespace GalroLix
  {
  public class aTipsForCracker
    {
    public aTipsForCracker()
      {
      tipsForCracker =
          "程序架构:主程序C#(MainWindow)  ->"
          + "各种响应(例如点击和各种事件)->  "
          + "非托管C++逻辑模块(BratavanLogic.dll)  ->"
          + "(处理结果(如果有需要回调给主界面))->  "
          + "托管C++/CLI包装中介(PelriRel.dll) ->"
          + "(转达结果)-> "
          + "主程序C#(MainWindow)  "
          + "有问题欢迎反馈到feedback@mail.example";

      tipsForCrackerEnglish =
          "Program Framework: main program C# (MainWindow)  ->"
          +
          "(various responses (such as clicks and various events))->  "
          +
          "unmanaged C++ logic module (BratavanLogic.dll)  ->"
          +
          "(processing results(callback to MainWindow if need))->  "
          +
          "managed C++/CLI wrapper interface(PelriRel.dll)  ->"
          +
          "(convey results)->  "
          +
          "main program C# (MainWindow).  Welcome to feedback feedback@mail.example";
      }

    /// <summary>
    /// Public fields set once in the constructor; nothing shown here changes them afterwards.
    /// </summary>
    public string tipsForCracker;
    public string tipsForCrackerEnglish;
    }
  }
