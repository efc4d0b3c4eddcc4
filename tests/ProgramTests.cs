/*
 * Each test seeds old desktop values, runs Main with console output captured into lines, and
 * compares those lines and the stored User Shell Folders values with what it expects. A move
 * prints the setter's True or False first, then the user and all-users paths.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace DesktopChange01
{
    /// <summary>
    /// Runs the program's jobs against the keys that each test lays in Mono's registry store.
    /// </summary>
    public class ProgramTests
    {
        const string ShellFolders = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
        const string UserShellFolders = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own existing folder as
        /// a valid target; its "missing" child is never created.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        /// <summary>
        /// Both keys get the same old values, so a read from either key yields "/old/user" and
        /// "/old/all".
        /// </summary>
        public ProgramTests()
        {
            foreach (string key in new[] { ShellFolders, UserShellFolders })
            {
                Registry.CurrentUser.CreateSubKey(key).SetValue("Desktop", "/old/user");
                Registry.LocalMachine.CreateSubKey(key).SetValue("Common Desktop", "/old/all");
            }
        }

        static string[] Run(params string[] args)
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Program.Main(args);
            // Splitting on newlines and dropping empty entries gives two lines for a plain show
            // and three after a move.
            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        static object Value(RegistryKey root, string name)
        {
            // Only the User Shell Folders key is checked, since the tests read the stored result
            // from there.
            return root.OpenSubKey(UserShellFolders).GetValue(name);
        }

        [Fact]
        public void ShowsBothDesktops()
        {
            Assert.Equal(new[] { "/old/user", "/old/all" }, Run());
        }

        [Fact]
        public void MovesUserDesktop()
        {
            Assert.Equal(new[] { "True", dir, "/old/all" }, Run("user", dir));
            Assert.Equal(dir, Value(Registry.CurrentUser, "Desktop"));
        }

        [Fact]
        public void MovesAllUsersDesktop()
        {
            Assert.Equal(new[] { "True", "/old/user", dir }, Run("all", dir));
            Assert.Equal(dir, Value(Registry.LocalMachine, "Common Desktop"));
        }

        [Fact]
        public void MissingFolderWritesNothing()
        {
            string missing = Path.Combine(dir, "missing");
            Assert.Equal("False", Run("user", missing)[0]);
            Assert.Equal(new[] { "False", "/old/user", "/old/all" }, Run("all", missing));
            Assert.Equal("/old/user", Value(Registry.CurrentUser, "Desktop"));
            Assert.Equal("/old/all", Value(Registry.LocalMachine, "Common Desktop"));
        }

        [Fact]
        public void MissingUserShellFoldersKeyFails()
        {
            // Only User Shell Folders is deleted while Shell Folders stays, so the False results
            // show that both setters need that key.
            Registry.CurrentUser.DeleteSubKey(UserShellFolders);
            Registry.LocalMachine.DeleteSubKey(UserShellFolders);
            Assert.Equal("False", Run("user", dir)[0]);
            Assert.Equal("False", Run("all", dir)[0]);
        }
    }
}
