/*
 * Builds a machine-bound string from WMI data: the PNPDeviceID of the last IDE or SCSI disk
 * enumerated, cut down to one token, followed by the ProcessorId of the last processor returned by
 * GetCPUID. GetLicenseKey passes that string through RepositoryClass.EncryptingData and returns
 * Base64 text, while GetComputerInfo returns the same string without encryption. Both methods
 * write the static fields PNPID and _LicenseKey, so each call overwrites whatever the previous
 * call left there.
 */
using System;
using System.Linq;
using System.Text;
using System.Management;

namespace HideIt
{
	class GenerateLicenseKey
	{
		/// <summary>
		/// Holds the PNPDeviceID of the last matching disk; it stays null when no disk matches the
		/// query, and then the Split call below throws NullReferenceException.
		/// </summary>
		static string PNPID;
		static string _LicenseKey;
		public static string GetLicenseKey()
		{
			
			System.Management.ManagementScope oMs = new System.Management.ManagementScope("\\root\\cimv2");
			oMs.Options.Impersonation = System.Management.ImpersonationLevel.Impersonate;

			//Execute the query
			System.Management.ManagementObjectSearcher oSearcher = new System.Management.ManagementObjectSearcher(oMs, new System.Management.ObjectQuery("SELECT * FROM Win32_DiskDrive WHERE InterfaceType=\"IDE\" or InterfaceType=\"SCSI\""));

			//Loop through properties
			foreach (System.Management.ManagementObject queryObj in oSearcher.Get())
			{
				// Every property is scanned but only PNPDeviceID is kept, so with several disks
				// the one enumerated last wins.
				foreach (System.Management.PropertyData oProperty in queryObj.Properties)
				{
					if ((oProperty.Value != null))
					{
						if (oProperty.Name == "PNPDeviceID")
						{
							PNPID = oProperty.Value.ToString();
						}
					}
				}
			}
			string HardwareID = PNPID;
			// The third backslash-separated segment is the token used; an ID with fewer than three
			// segments, or a segment shorter than two characters, throws IndexOutOfRangeException
			// on the next line.
			string[] split = HardwareID.Split(new Char[] { '\\' });

			// Example: the segment "5&1A2B3C&0&000000" has '&' at index 1, so the remainder is
			// "1A2B3C&0&000000", the next '&' is at index 6, and Substring(0, 5) yields "1A2B3".
			if (split[2][1] == '&')
			{
				int nextPos = split[2].IndexOf("&");
				string _SptingResult = split[2].Substring(nextPos + 1);
				int nextPos1 = _SptingResult.IndexOf("&");
				string _FinalResult = _SptingResult.Substring(0, nextPos1 - 1);
				_LicenseKey = _FinalResult;
			}
			else
			{
				// Otherwise the segment is read as hex, decoded as UTF-8 and pair-swapped:
				// "31323334" gives "1234", which becomes "2143".
				byte[] ssss = GetHexStringBytes(split[2]);
				string skey = ReverseSerialNumber(System.Text.Encoding.UTF8.GetString(ssss));
				_LicenseKey = skey;
			}
			// The CPU ID is appended before encryption, so the key depends on both the disk and
			// the processor.
			_LicenseKey = RepositoryClass.EncryptingData(_LicenseKey+GetCPUID());
			return _LicenseKey;
		}

		public static string GetCPUID()
		{
			string cpuInfo = null;
			ManagementClass mc = new ManagementClass("Win32_Processor");
			ManagementObjectCollection moc = mc.GetInstances();
			foreach (ManagementObject mo in moc)
			{
				// The last processor instance wins; cpuInfo stays null when the class returns no
				// instances.
				cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
			}
			return cpuInfo;
		}

		/// <summary>
		/// Trims, then swaps each adjacent pair of characters: "ABCD" becomes "BADC". With an odd
		/// length, the last i + 1 reads past the end and throws IndexOutOfRangeException.
		/// </summary>
		public static string ReverseSerialNumber(string serialNumber)
		{
			serialNumber = serialNumber.Trim();
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < serialNumber.Length; i = i + 2)
			{
				builder.Append(serialNumber[i + 1].ToString() + serialNumber[i].ToString());
			}
			serialNumber = builder.ToString();
			builder = null;
			return serialNumber;
		}

		public static byte[] GetHexStringBytes(string hex)
		{
			try
			{
				// Contains(string.Empty) is true for any non-null string, so spaces are always
				// stripped.
				if (hex.Contains(string.Empty))
				{
					hex = hex.Replace(" ", string.Empty);
				}
				if ((hex.Length % 2) == 1)
				{
					// An odd length gets a leading zero: "ABC" becomes "0ABC", giving the bytes
					// 0x0A and 0xBC.
					hex = "0" + hex;
				}
				int len = hex.Length / 2;
				byte[] bytes = new byte[len];
				for (int i = 0; i < len; i++)
				{
					bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
				}
				return bytes;
			}
			catch
			{
				// Any parse failure, such as a non-hex character or null input, yields an empty
				// array, which the callers turn into an empty serial.
				return new byte[0];
			}
		}
        /// <summary>
        /// Same derivation as GetLicenseKey but without encryption; afterwards _LicenseKey holds
        /// only the disk part.
        /// </summary>
        public static string GetComputerInfo()
        {

            System.Management.ManagementScope oMs = new System.Management.ManagementScope("\\root\\cimv2");
            oMs.Options.Impersonation = System.Management.ImpersonationLevel.Impersonate;

            //Execute the query
            System.Management.ManagementObjectSearcher oSearcher = new System.Management.ManagementObjectSearcher(oMs, new System.Management.ObjectQuery("SELECT * FROM Win32_DiskDrive WHERE InterfaceType=\"IDE\" or InterfaceType=\"SCSI\""));

            //Loop through properties
            foreach (System.Management.ManagementObject queryObj in oSearcher.Get())
            {
                foreach (System.Management.PropertyData oProperty in queryObj.Properties)
                {
                    if ((oProperty.Value != null))
                    {
                        if (oProperty.Name == "PNPDeviceID")
                        {
                            PNPID = oProperty.Value.ToString();
                        }
                    }
                }
            }
            string HardwareID = PNPID;
            string[] split = HardwareID.Split(new Char[] { '\\' });

            if (split[2][1] == '&')
            {
                int nextPos = split[2].IndexOf("&");
                string _SptingResult = split[2].Substring(nextPos + 1);
                int nextPos1 = _SptingResult.IndexOf("&");
                string _FinalResult = _SptingResult.Substring(0, nextPos1 - 1);
                _LicenseKey = _FinalResult;
            }
            else
            {
                byte[] ssss = GetHexStringBytes(split[2]);
                string skey = ReverseSerialNumber(System.Text.Encoding.UTF8.GetString(ssss));
                _LicenseKey = skey;
            }

            return _LicenseKey + GetCPUID();
        }
	}
}
