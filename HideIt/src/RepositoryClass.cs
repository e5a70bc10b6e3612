/*
 * Static helpers for the application's state under HKLM. ps1 holds user settings (hotkey,
 * password, hint question and answer, folder path, timer interval), ps2 holds flags (activation,
 * trial type, login state, hide status, start time), and Software\Microsoft\DeviceManager\Devicess
 * holds the trial date, a register flag and a path. Strings that need protecting go through 3DES
 * in ECB mode, keyed by the MD5 hash of a fixed string and Base64-encoded. The class also sets and
 * clears the hidden attribute and an Everyone deny rule on the folder, deletes Recent shortcuts
 * that point into it, and decodes hex license strings. Most accessors call OpenSubKey and GetValue
 * directly, so a missing key or value throws NullReferenceException to the caller.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Globalization;
using System.Text;
using System.Collections;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.AccessControl;
using HideIt;
using System.Windows.Threading;
using System.Management;
namespace HideIt
{
	public class RepositoryClass
	{
		public static int IsClick = 0;
		/// <summary>
		/// CloseApplication does its work only while this is 0.
		/// </summary>
		public static int IsUninstall = 0;
		public static int IsRegister = 0;
		public static string DemoMessage = "";
		/// <summary>
		/// Minutes before the timer tick exits the application; Program.Main replaces this default
		/// from ps1 "f" before starting the timer.
		/// </summary>
		public static int Application_Interval = 99;
		/// <summary>
		/// Tick period of the application timer, so the elapsed-time check runs twice a second.
		/// </summary>
		public static TimeSpan TIME_SPAN = TimeSpan.FromMilliseconds(500);
		public static string HideFileExtension = "0";

		#region Variable For application timer
		/// <summary>
		/// Shared with Program, which creates it, wires the tick handler and starts it only on the
		/// Login path.
		/// </summary>
		public static DispatcherTimer _ApplicationTimer;
		#endregion

		#region encrupting the data of user and encpting the machine key

		/// <summary>
		/// The 16-byte MD5 hash serves as a two-key 3DES key. ECB with the provider's default PKCS7
		/// padding turns a 5-byte UTF-8 input into one 8-byte block, which is 12 Base64 characters.
		/// </summary>
		public static string EncryptingData(string _Parameter)
		{
			string _keyString = "PLACEHOLDER_DATA_KEY";
			TripleDESCryptoServiceProvider _3DES = new TripleDESCryptoServiceProvider();
			MD5CryptoServiceProvider _md5CSP = new MD5CryptoServiceProvider();
			byte[] _byteHashValue = _md5CSP.ComputeHash(System.Text.Encoding.ASCII.GetBytes(_keyString));
			_md5CSP = null;
			_3DES.Key = _byteHashValue;
			_3DES.Mode = System.Security.Cryptography.CipherMode.ECB;
			byte[] _data = System.Text.Encoding.UTF8.GetBytes(_Parameter);
			return Convert.ToBase64String(_3DES.CreateEncryptor().TransformFinalBlock(_data, 0, _data.Length));
		}

		/// <summary>
		/// Uses a different key string and ASCII encoding, so characters outside ASCII become '?'
		/// before encryption, and DecryptingData, which uses the data key, cannot reverse this
		/// output.
		/// </summary>
		public static string EncryptingComputerKey(string _Parameter)
		{
			string _keyString = "PLACEHOLDER_COMPUTER_KEY";
			TripleDESCryptoServiceProvider _3DES = new TripleDESCryptoServiceProvider();
			MD5CryptoServiceProvider _md5CSP = new MD5CryptoServiceProvider();
			byte[] _byteHashValue = _md5CSP.ComputeHash(System.Text.Encoding.ASCII.GetBytes(_keyString));
			_md5CSP = null;
			_3DES.Key = _byteHashValue;
			_3DES.Mode = System.Security.Cryptography.CipherMode.ECB;
			byte[] _data = System.Text.Encoding.ASCII.GetBytes(_Parameter);
			return Convert.ToBase64String(_3DES.CreateEncryptor().TransformFinalBlock(_data, 0, _data.Length));
		}
		#endregion

		/// <summary>
		/// Inverse of EncryptingData; input that is not Base64 throws FormatException, and data
		/// encrypted under another key usually fails padding with CryptographicException.
		/// </summary>
		public static string DecryptingData(string _Parameter)
		{
			string _keyString = "PLACEHOLDER_DATA_KEY";
			TripleDESCryptoServiceProvider _3DES = new TripleDESCryptoServiceProvider();
			MD5CryptoServiceProvider _md5CSP = new MD5CryptoServiceProvider();
			byte[] _byteHashValue = _md5CSP.ComputeHash(System.Text.Encoding.ASCII.GetBytes(_keyString));
			_md5CSP = null;
			_3DES.Key = _byteHashValue;
			_3DES.Mode = System.Security.Cryptography.CipherMode.ECB;
			byte[] _data = Convert.FromBase64String(_Parameter);
			string str = System.Text.Encoding.UTF8.GetString(_3DES.CreateDecryptor().TransformFinalBlock(_data, 0, _data.Length));
			_3DES = null;
			return str;
		}

		#region Set or Get first time user info (password,hotkey,hintques,hintanswer,folderpath)

		#region Get user info
		/// <summary>
		/// Returns the stored values still encrypted; pass the result to DecryptUserInfo for plain
		/// text. Any missing value throws on ToString.
		/// </summary>
		public static Hashtable UserInfo()
		{
			Hashtable _UserHashTable = new Hashtable();
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps1", true);
			_UserHashTable.Add("HotKey", _CurrentRegistry.GetValue("a").ToString());
			_UserHashTable.Add("Password", _CurrentRegistry.GetValue("b").ToString());
			_UserHashTable.Add("HintQues", _CurrentRegistry.GetValue("c").ToString());
			_UserHashTable.Add("HintAnswer", _CurrentRegistry.GetValue("d").ToString());
			_UserHashTable.Add("FolderPath", _CurrentRegistry.GetValue("e").ToString());
			return _UserHashTable;
		}
		#endregion

		#region Set user info
		public static void SetUserInfo(Hashtable _UserHashTable)
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps1", true);
		   
					
			// Each entry must be present in the table, since a missing one throws
			// NullReferenceException before anything is written.
			_CurrentRegistry.SetValue("a", EncryptingData(_UserHashTable["HotKey"].ToString()), RegistryValueKind.String);
			_CurrentRegistry.SetValue("b", EncryptingData(_UserHashTable["Password"].ToString()), RegistryValueKind.String);
			_CurrentRegistry.SetValue("c", EncryptingData(_UserHashTable["HintQues"].ToString()), RegistryValueKind.String);
			_CurrentRegistry.SetValue("d", EncryptingData(_UserHashTable["HintAnswer"].ToString()), RegistryValueKind.String);
			_CurrentRegistry.SetValue("e", EncryptingData(_UserHashTable["FolderPath"].ToString()), RegistryValueKind.String);

					
		}


		#endregion

		#region Decrypt the User info
		/// <summary>
		/// Expects the five keys produced by UserInfo; an empty stored value makes DecryptingData
		/// return an empty string.
		/// </summary>
		public static Hashtable DecryptUserInfo(Hashtable _HashTable)
		{
			Hashtable _DecryptHashTable = new Hashtable();
			_DecryptHashTable.Add("HotKey", DecryptingData(_HashTable["HotKey"].ToString()));
			_DecryptHashTable.Add("Password", DecryptingData(_HashTable["Password"].ToString()));
			_DecryptHashTable.Add("HintQues", DecryptingData(_HashTable["HintQues"].ToString()));
			_DecryptHashTable.Add("HintAnswer", DecryptingData(_HashTable["HintAnswer"].ToString()));
			_DecryptHashTable.Add("FolderPath", DecryptingData(_HashTable["FolderPath"].ToString()));
			return _DecryptHashTable;
		}
		#endregion

		#endregion

		#region Set or Get Essential Info
		#region Get activation status
		public static Hashtable GetlicenseInfo()
		{
			Hashtable _HashTable = new Hashtable();
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps2", true);
			// The DWORD values come back as text such as "1" or "0", which is how Program.Main
			// compares them.
			_HashTable.Add("ActivationFlag", _CurrentRegistry.GetValue("a").ToString());
			_HashTable.Add("ApplicationType", _CurrentRegistry.GetValue("b").ToString());
			_HashTable.Add("UserType", _CurrentRegistry.GetValue("c").ToString());
			return _HashTable;
		}
		#endregion

		#region Set folder hide status
		public static void SetHideStatus(Hashtable _HashTable)
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps2", true);
			// SetValue converts the text "1" or "0" to a DWORD because of the kind given.
			_CurrentRegistry.SetValue("d", _HashTable["HideStatus"].ToString(), RegistryValueKind.DWord);
		}
		#endregion

		#region Get folder hide status
		public static Hashtable GetHideStatus()
		{
			Hashtable _HashTable = new Hashtable();

			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps2", true);
			_HashTable.Add("HideStatus", _CurrentRegistry.GetValue("d").ToString());

			return _HashTable;
		}
		#endregion

		#region SetActivation status
		public static void SetActivationFlag(int Flag)
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps2", true);
			// Program.Main reads this back through GetlicenseInfo and opens Login for 1 or
			// Configuration for 0.
			_CurrentRegistry.SetValue("a", Flag, RegistryValueKind.DWord);
		}
		#endregion

		#region Set demo and trial license
		public static void SetDemoTrialFlag(int flag)
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps2", true);
			_CurrentRegistry.SetValue("b", flag, RegistryValueKind.DWord);
		}
		public static string GetDemoTrialFlag()
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps2", true);
			// Program.Main accepts "0" or "1" here when deciding that an expired trial needs
			// registration.
			return _CurrentRegistry.GetValue("b").ToString();
		}
		#endregion
		#region Register key value

		#region Set key value in registry
		public static void SetRegisterFlag(int flag)
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\Microsoft\\DeviceManager\\Devicess", true);
			_CurrentRegistry.SetValue("av", flag, RegistryValueKind.DWord);
		}
		#endregion

		#region Get key value in registry
		public static string GetRegisterFlag()
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\Microsoft\\DeviceManager\\Devicess", true);
			return _CurrentRegistry.GetValue("av").ToString();
		}
		#endregion
		#endregion

		#region Set user login and logout status
		public static void SetUserType(string _Parameter)
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps2", true);
			// Any value other than "LoggedIn", including "LoggedOut", writes 0.
			if (_Parameter == "LoggedIn")
			{
				_CurrentRegistry.SetValue("c", 1, RegistryValueKind.DWord);
			}
			else
			{
				_CurrentRegistry.SetValue("c", 0, RegistryValueKind.DWord);
			}
		}
		#endregion

		#region Find hide folder path
		public static string FindPath()
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			// Opened read-only; a missing key or value throws inside the try, shows a message and
			// returns null, so callers test with IsNullOrEmpty.
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps1");
			string _Path = null;
			try
			{
				_Path = _CurrentRegistry.GetValue("e").ToString();
				// An empty stored path is returned as "" without decryption, which would fail on
				// empty input.
				if (_Path != "")
				{
					_Path = DecryptingData(_Path);
				}
			}
			catch (Exception)
			{
				MessageBox.Show("Problem with finding folder");
			}
			return _Path;
		}
		#endregion

		#region set and get current time
		public static void SetTimer(TimeSpan _CurrentTime)
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps2", true);
			// TimeSpan.ToString gives text such as "13:05:30", which TimeSpan.Parse reads back in
			// the timer tick.
			_CurrentRegistry.SetValue("e", _CurrentTime.ToString(), RegistryValueKind.String);
		}

		public static string GetTimer()
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps2", true);
			string _CurrentTime = _CurrentRegistry.GetValue("e").ToString();
			return _CurrentTime;
		}
		#endregion

		#region demo days calculation
		public static void SetDemoDate()
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\Microsoft\\DeviceManager\\Devicess", true);
			// The date is written and later parsed with the current culture's format.
			_CurrentRegistry.SetValue("id", EncryptingData(System.DateTime.Now.Date.ToString()), RegistryValueKind.String);
		}

		public static string GetDemoDate()
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\Microsoft\\DeviceManager\\Devicess", true);
			string _DemoDate = _CurrentRegistry.GetValue("id").ToString();
			return _DemoDate;
		}

		#endregion

		#region Set hide folder path in registry
		public static void SetHideFolderPath(string _path)
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\Microsoft\\DeviceManager\\Devicess", true);
			_CurrentRegistry.SetValue("hfp", EncryptingData(_path), RegistryValueKind.String);
		}
		#endregion

		#region demo days messages
		/// <summary>
		/// Example: a start date of today gives today + 30, so t.Days is 30 and the result is 29; a
		/// start 30 days ago gives -1, and a start two days in the future gives 31, both of which
		/// Program.Main treats as expired. With no stored date the result is 29.
		/// </summary>
		public static int GetDemoMessage()
		{
			string _DecryptedDate = "";
			if (GetDemoDate() != "")
			{
				_DecryptedDate = DecryptingData(GetDemoDate());
			}
			if (_DecryptedDate != "")
			{
				DateTime dt = Convert.ToDateTime(_DecryptedDate);
				DateTime d1 = dt.AddDays(30);
				TimeSpan t = d1.Subtract(DateTime.Today);
				int d = t.Days;
				d = d - 1;
				return d;
			}
			else
			{
				return 29;
			}
		}
		#endregion

		#region Unhide the Folder
		public static void UnhideFolder()
		{
			////Getting Access over registry key
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps1", true);
			string _HidePath = FindPath();
			DirectoryInfo _Dinfo;

			// With no path, only the ps1 "a" value and the hide status are reset.
			if (!string.IsNullOrEmpty(_HidePath))
			{
				_Dinfo = new DirectoryInfo(_HidePath);
				// The deny rule comes off before the attributes change, because the folder stays
				// locked while that rule is in place.
				SetPermission4Unhide(_Dinfo);
				_Dinfo.Attributes = FileAttributes.Directory | FileAttributes.Normal;
				_CurrentRegistry.SetValue("e", "");
			}
			_CurrentRegistry.SetValue("a", "");

			RegistryKey _infoCurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps2", true);

			// Writing an int stores the hide status as DWORD 0.
			_infoCurrentRegistry.SetValue("d", 0);

			
		}
		#endregion

		#region Remove All files/records
		/// <summary>
		/// Instance method run on exit: it marks the folder as hidden and the user as logged out,
		/// purges Recent shortcuts and reapplies the hidden state. Any exception is shown in full
		/// rather than thrown.
		/// </summary>
		public void CloseApplication()
		{
			try
			{
				if (IsUninstall == 0)
				{
					RegistryKey _LocalMachine = Registry.LocalMachine;
					RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps2", true);
					_CurrentRegistry.SetValue("d", 1, RegistryValueKind.DWord);
					SetUserType("LoggedOut");
					DeleteRecentDocs();
					string _path=FindPath();
					if (!string.IsNullOrEmpty(_path))
					{
						DirectoryInfo _Dinfo = new DirectoryInfo(_path);
						if (Directory.Exists(FindPath()))
						{
							SetPermissions4Hide(_Dinfo);
						}	
					}
					
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Resolves each .lnk in the current user's Recent folder through the WSH shortcut object
		/// and deletes those whose target lies in the hidden folder.
		/// </summary>
		private void DeleteRecentDocs()
		{
			string _RecentLinksPath = Environment.GetFolderPath(Environment.SpecialFolder.Recent);
			string _HideFolderPath = FindPath();
			if (string.IsNullOrEmpty(_HideFolderPath))
			{
				return;
			}
			int _LengthOfPath = _HideFolderPath.Length;
			DirectoryInfo _RecentLinkDi = new DirectoryInfo(_RecentLinksPath);
			foreach (FileInfo RecentlinksFile in _RecentLinkDi.GetFiles())
			{
				if (RecentlinksFile.Extension.ToLower() == ".lnk")
				{
					IWshRuntimeLibrary.WshShell _wshShell = new IWshRuntimeLibrary.WshShellClass();
					IWshRuntimeLibrary.IWshShortcut _MyShortcut;
					_MyShortcut = ((IWshRuntimeLibrary.IWshShortcut)_wshShell.CreateShortcut(RecentlinksFile.FullName));
					if (_MyShortcut.TargetPath != "")
					{
						FileInfo _LinkFileInfo = new FileInfo(_MyShortcut.TargetPath);

						if (_LinkFileInfo.FullName.Length >= _LengthOfPath)
						{
							// Appending a backslash to both sides matches only at a folder
							// boundary: for C:\Data, both C:\Data and C:\Data\a.txt match but
							// C:\Data2 does not.
							if ((_LinkFileInfo.FullName + "\\").StartsWith(_HideFolderPath.TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase))
							{
								RecentlinksFile.Delete();
							}
						}
					}
				}
			}
		}
		#endregion

		#region SetTimer Interval
		public static void SetTimerInterval(int Interval)
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps1", true);
			// Stored as text, so GetTimerInterval's result must be converted with Convert.ToInt32
			// by the caller.
			_CurrentRegistry.SetValue("f", Interval.ToString());
		}
		#endregion

		#region GetTimer Interval
		public static string GetTimerInterval()
		{
			RegistryKey _LocalMachine = Registry.LocalMachine;
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey("Software\\OWN_REG_HIDE\\ps1", true);
			return _CurrentRegistry.GetValue("f").ToString();
		}
		#endregion

		#region check the hide it registry key
		public static bool IsHideItRegExists(string regKey,string keyValue)
		{
			bool _IsKeyExists = false;
			RegistryKey _LocalMachine = Registry.LocalMachine;
			// A missing parent key makes _CurrentRegistry null, and GetSubKeyNames then throws
			// NullReferenceException.
			RegistryKey _CurrentRegistry = _LocalMachine.OpenSubKey(regKey);
			string[] _SubKeys = _CurrentRegistry.GetSubKeyNames();
			foreach (string key in _SubKeys)
			{
				// String.Equals is ordinal and case-sensitive, so "ps1" does not match a subkey
				// named "PS1".
				if (key.Equals(keyValue))
				{
					_IsKeyExists = true;
					break;
				}
			}
			return _IsKeyExists;
		}
		#endregion


		#region Change folder permissions
		// to hide folder
		public static void SetPermissions4Hide(DirectoryInfo di)
		{
			// Takes ownership for Administrators if needed and removes any matching Everyone deny
			// rule. It sets Hidden while access is still open, then adds a FullControl deny for
			// Everyone that covers the folder and its immediate subfolders, and applies it.
			DirectorySecurity directorySecurity = di.GetAccessControl();
			NTAccount ntAccount = null;
			directorySecurity.GetOwner((System.Type.GetType("System.Security.Principal.SecurityIdentifier")));
			ntAccount = (NTAccount)directorySecurity.GetOwner((System.Type.GetType("System.Security.Principal.NTAccount")));
			if (ntAccount.Value != @"BUILTIN\Administrators")
			{
				NTAccount newOwner = new NTAccount(@"BUILTIN\Administrators");
				directorySecurity.SetOwner(newOwner);
			}
			NTAccount everyone = new NTAccount("everyone");
			IdentityReference id = everyone.Translate(typeof(SecurityIdentifier));
			directorySecurity.RemoveAccessRule(new FileSystemAccessRule(id, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Deny));
			di.SetAccessControl(directorySecurity);
			di.Attributes = FileAttributes.Hidden | FileAttributes.Directory;

			directorySecurity.SetAccessRule(new FileSystemAccessRule(id, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Deny));
			di.SetAccessControl(directorySecurity);
		}
		// to unhide folder
		public static void SetPermission4Unhide(DirectoryInfo di)
		{
			// Takes ownership for Administrators if needed and removes the Everyone deny rule
			// added by SetPermissions4Hide; the caller then resets the attributes.
			DirectorySecurity directorySecurity = di.GetAccessControl();
			NTAccount ntAccount = null;
			directorySecurity.GetOwner((System.Type.GetType("System.Security.Principal.SecurityIdentifier")));
			ntAccount = (NTAccount)directorySecurity.GetOwner((System.Type.GetType("System.Security.Principal.NTAccount")));
			if (ntAccount.Value != @"BUILTIN\Administrators")
			{
				NTAccount newOwner = new NTAccount(@"BUILTIN\Administrators");
				directorySecurity.SetOwner(newOwner);
			}
			NTAccount everyone = new NTAccount("everyone");
			IdentityReference id = everyone.Translate(typeof(SecurityIdentifier));
			directorySecurity.RemoveAccessRule(new FileSystemAccessRule(id, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Deny));
			di.SetAccessControl(directorySecurity);
		}
		#endregion
		#endregion

		/// <summary>
		/// Reads the input two hex digits at a time as character codes: "4142" gives "AB". Odd
		/// length, non-hex digits or null input end in the catch and return null.
		/// </summary>
		public static string CheckLicenseKey(string LicenseKey)
		{
			string str2;
			try
			{
				char[] _ArrayofLicenseKey = LicenseKey.ToCharArray();

				StringBuilder _MyStringBuilderType = new StringBuilder();

				for (int i = 0; i < _ArrayofLicenseKey.Length; i += 2)
				{
					StringBuilder _SetHex = new StringBuilder();
					_SetHex.Append(_ArrayofLicenseKey[i]);
					_SetHex.Append(_ArrayofLicenseKey[i + 1]);
					int _CurrentChar = Int32.Parse(_SetHex.ToString(), NumberStyles.HexNumber);
					_MyStringBuilderType.Append(Convert.ToChar(_CurrentChar).ToString());
				}

				str2 = _MyStringBuilderType.ToString();
			}
			catch
			{
				str2 = null;
			}

			return str2;
		}
	}
}
