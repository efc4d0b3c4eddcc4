using System;

namespace DesktopChange01
{
    /// <summary>
    /// Starts the program: shows the current user's and all users' desktop paths, after moving
    /// one of them when asked ("user DIR" or "all DIR").
    /// </summary>
    class Program
    {
        public static void Main(string[] args)
        {
            // デスクトップのパスを変更する
            if (args.Length == 2 && args[0] == "user")
                Console.WriteLine(RegData.setUserDesktopPath(args[1]));
            else if (args.Length == 2 && args[0] == "all")
                Console.WriteLine(RegData.setAllUsersDesktopPath(args[1]));
            else if (args.Length != 0)
            {
                Console.WriteLine("usage: DesktopChange01 [user DIR | all DIR]");
                return;
            }
            // デスクトップのパスを表示する
            Console.WriteLine(RegData.getUserDesktopPath());
            Console.WriteLine(RegData.getAllUsersDesktopPath());
        }
    }
}
