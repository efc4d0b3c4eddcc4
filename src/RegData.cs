/*
 * Reads and rewrites the Desktop folder location that Windows Explorer keeps in the registry,
 * either for the current user under HKEY_CURRENT_USER or for all users under HKEY_LOCAL_MACHINE.
 * The getters read only the "Shell Folders" key. Each setter writes the same path into both "Shell
 * Folders" and "User Shell Folders" and reports the outcome as a bool instead of throwing.
 */
using System;
using System.Security.Permissions;

namespace DesktopChange01
{
    class RegData
    {
        // 現在のユーザーのデスクトップのパスを取得する
        public static string getUserDesktopPath()
        {
            // The key is opened read-only (second argument false), so reading needs no write
            // access to the hive.
            string str = "";
            // キーを開く
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
                @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", false);
            // キーの値を取得
            str = rKey.GetValue("Desktop").ToString();
            // キーを閉じる
            rKey.Close();
            return str;
        }

        // 全てのユーザーのデスクトップのパスを取得する
        public static string getAllUsersDesktopPath()
        {
            string str = "";

            // キーを開く
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", false);
            // キーの値を取得
            str = rKey.GetValue("Common Desktop").ToString();
            // キーを閉じる
            rKey.Close();
            return str;
        }

        // 現在のユーザーのデスクトップのパスを変更する
        public static bool setUserDesktopPath(string _dir)
        {
            // A directory that does not exist is rejected before any key is opened, so nothing
            // changes and false is returned.
            if (System.IO.Directory.Exists(_dir))
            {
                try
                {
                    // "Shell Folders" へのキーを開く
                    Microsoft.Win32.RegistryKey key1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
                        @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", true);
                    // SetValue with a string stores a string value, replacing whatever path was
                    // there.
                    key1.SetValue("Desktop", _dir);
                    key1.Close();

                    // "User Shell Folders" へのキーを開く
                    Microsoft.Win32.RegistryKey key2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
                        @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders", true);
                    // If opening or writing this second key throws, the catch returns false, but
                    // the value already written to "Shell Folders" stays changed.
                    key2.SetValue("Desktop", _dir);
                    key2.Close();
                    return true;
                }
                catch (Exception)
                {
                    // Any exception, such as access being denied or OpenSubKey returning null, is
                    // reported only as false.
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        // 全てのユーザーのデスクトップのパスを変更する
        // ※管理者権限で実行しないと変更できない
        public static bool setAllUsersDesktopPath(string _dir)
        {
            // Same flow as setUserDesktopPath, but against HKEY_LOCAL_MACHINE and the "Common
            // Desktop" value name.
            if (System.IO.Directory.Exists(_dir))
            {
                try
                {
                    // "Shell Folders" へのキーを開く
                    Microsoft.Win32.RegistryKey key1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", true);
                    key1.SetValue("Common Desktop", _dir);
                    key1.Close();
                    // "User Shell Folders" へのキーを開く
                    Microsoft.Win32.RegistryKey key2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders", true);
                    // As in the per-user setter, a failure here returns false while the "Shell
                    // Folders" value above keeps the new path.
                    key2.SetValue("Common Desktop", _dir);
                    key2.Close();
                    // True is returned only after both keys have been written and closed.
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
