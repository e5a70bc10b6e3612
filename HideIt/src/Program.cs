/*
 * Entry point that picks a form from registry state under HKLM. It requires Software\OWN_REG_HIDE
 * with ps1 and ps2 subkeys and otherwise shows a corrupted-application message. It then uses
 * Software\Microsoft\DeviceManager and its Devicess subkey to choose between first-run
 * Configuration, RegistrationAfterTrial, Login, or Configuration when not activated. The
 * DispatcherTimer set up here fires every TIME_SPAN. Its tick measures minutes since a stored time
 * of day and, once Application_Interval is reached, records the hide status, marks the user logged
 * out and exits.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Windows.Threading;

namespace HideIt
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		/// 
		[STAThread]
		static void Main()
		{
			try
			{
				// IsHideItRegExists throws when its parent key is missing; the catch below then
				// shows the same message as the else branch.
				if (RepositoryClass.IsHideItRegExists(@"Software", @"OWN_REG_HIDE") && RepositoryClass.IsHideItRegExists(@"Software\OWN_REG_HIDE", @"ps1") && RepositoryClass.IsHideItRegExists(@"Software\OWN_REG_HIDE", @"ps2"))
				{
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    // The timer is created on every valid start but started only on the Login
                    // path.
                    RepositoryClass._ApplicationTimer = new DispatcherTimer();
					RepositoryClass._ApplicationTimer.Interval = RepositoryClass.TIME_SPAN;
                    RepositoryClass._ApplicationTimer.Tick += new EventHandler(_ApplicationTimer_Tick);

                   
                   
                    if (CreateRegistry.IsOldRegistryExists())
                    {
						Microsoft.Win32.RegistryKey _LocalMachine = Microsoft.Win32.Registry.LocalMachine;
						Microsoft.Win32.RegistryKey _CurrentRegistry = _LocalMachine.CreateSubKey("Software");
                        // DeleteSubKey throws if ps3 is absent, and the outer catch reports that
                        // as corruption.
                        _CurrentRegistry.DeleteSubKey("ps3");
                    }

					if(RepositoryClass.IsHideItRegExists(@"Software\Microsoft",@"DeviceManager"))
					{
						// A missing Devicess subkey is treated as a first run: registry values are
						// created and the Configuration form opens.
						if (!RepositoryClass.IsHideItRegExists(@"Software\Microsoft\DeviceManager", @"Devicess"))
						{
							CreateRegistry.CreateRegistryAtStart();
							Application.Run(new Configuration());
						}
						else if (RepositoryClass.IsHideItRegExists(@"Software\Microsoft\DeviceManager", @"Devicess"))
						{
							// GetDemoMessage returns the remaining trial days; a value above 30 or
							// below 0 counts as expired. Example: a trial date stored 31 days ago
							// gives -2, so RegistrationAfterTrial opens when the ps2 "b" flag
							// reads "0" or "1".
							if ((RepositoryClass.GetDemoMessage() > 30 || RepositoryClass.GetDemoMessage() < 0) && (RepositoryClass.GetDemoTrialFlag() == "1" || RepositoryClass.GetDemoTrialFlag() == "0"))
							{
								Application.Run(new RegistrationAfterTrial());
							}
							else
							{
								Hashtable _ActivationInfo = new Hashtable();
								_ActivationInfo = RepositoryClass.GetlicenseInfo();
								// The flag is a DWORD read back as text; a value other than "1" or
								// "0" opens no form and Main returns.
								if (_ActivationInfo["ActivationFlag"].ToString() == "1")
								{
                                    // The interval must be loaded before Start because each tick
                                    // compares elapsed minutes with Application_Interval; a
                                    // non-numeric registry value throws FormatException here.
                                    RepositoryClass.Application_Interval = Convert.ToInt32(RepositoryClass.GetTimerInterval());
                                    RepositoryClass._ApplicationTimer.Start();
									Application.Run(new Login());
								}
								if (_ActivationInfo["ActivationFlag"].ToString() == "0")
								{
									Application.Run(new Configuration());
								}
							}
						}
					}
					else
					{
						// Neither DeviceManager key exists yet, so the parent is created before
						// the child key.
						CreateRegistry.CreateParentRegistryAtStart();
						CreateRegistry.CreateRegistryAtStart();
						Application.Run(new Configuration());
					}
				}
				else
				{
					MessageBox.Show("HideIt application is corrupted. You can not open the application." + '\n' + "Please! contact to the Suplier or use Repair option.", "HideIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch
			{
				MessageBox.Show("HideIt application is corrupted. You can not open the application." + '\n' + "Please! contact to the Suplier or use Repair option.", "HideIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}			
		}

        public static void _ApplicationTimer_Tick(object sender, EventArgs e)
        {
            try
            {
				// Only the time of day is compared, so elapsed time is measured within a single
				// day.
				TimeSpan _Date4StartProcess = DateTime.Now.TimeOfDay;
                TimeSpan _InitialDate4StartProcess = TimeSpan.Parse(RepositoryClass.GetTimer());
				TimeSpan timePeriod4StartTimer = _Date4StartProcess.Subtract(_InitialDate4StartProcess);
				// Wraps across midnight: a start of 23:50 and a current time of 00:10 give -23:40,
				// and adding one day gives 00:20, so 20 minutes.
				if (timePeriod4StartTimer < TimeSpan.Zero)
				{
					timePeriod4StartTimer = timePeriod4StartTimer.Add(TimeSpan.FromDays(1));
				}
                try
                {
                    if (timePeriod4StartTimer.TotalMinutes >= RepositoryClass.Application_Interval)
                    {
						Hashtable _ApplicationTimerHash = new Hashtable();
                        _ApplicationTimerHash["HideStatus"] = 1;
                        // HideStatus stays 1 only if the folder exists; a null path from FindPath
                        // makes the DirectoryInfo constructor throw, which also records 0.
                        try
                        {
                            DirectoryInfo _FolderExist = new DirectoryInfo(RepositoryClass.FindPath());
                            if (!_FolderExist.Exists)
                            {
                                throw new DirectoryNotFoundException();
                            }
                        }
                        catch
                        {
                            _ApplicationTimerHash["HideStatus"] = 0;
                            MessageBox.Show("Folder not Found");
                        }
                        // The status is written first, then the timer stops so no further tick
                        // repeats this block, then the user is marked logged out and the message
                        // loop ends.
                        RepositoryClass.SetHideStatus(_ApplicationTimerHash);
                        RepositoryClass._ApplicationTimer.Stop();
                        RepositoryClass.SetUserType("LoggedOut");
                        Application.Exit();
                    }
                }
                catch
                {
                    MessageBox.Show("HideIt application is corrupted. You can not open the application." + '\n' + "Please! contact to the Suplier or use Repair option.", "HideIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
                MessageBox.Show("HideIt application is corrupted. You can not open the application." + '\n' + "Please! contact to the Suplier or use Repair option.", "HideIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
	}
}
