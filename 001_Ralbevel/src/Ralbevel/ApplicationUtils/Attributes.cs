using System;

namespace Ralbevel.ApplicationUtils {

	/// <summary>
	/// Custom attribute to declare that an application should
	/// update its profiles for new settings added in more recent
	/// application versions.
	/// Usage example:
	/// [assembly: AssemblyUpdateProfiles(true)]
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblyUpdateProfilesAttribute : Attribute {

		/// <summary>
		/// AttributeUsage leaves AllowMultiple false, so an assembly carries at most one of these
		/// and a reader never has to choose between values.
		/// </summary>
		private Boolean _updateProfiles;

		/// <summary>
		/// Should the application update its profiles for new settings
		/// added by more recent application versions?
		/// </summary>
		public Boolean UpdateProfiles {
			get {
				return this._updateProfiles;
			}
		}

		/// <summary>
		/// Attribute arguments must be compile-time constants, so this value is fixed when the
		/// assembly is built and can only be read back through reflection.
		/// </summary>
		public AssemblyUpdateProfilesAttribute(Boolean bUpdateProfiles) {
			this._updateProfiles = bUpdateProfiles;
		}

	}

	/// <summary>
	/// Custom attribute to declare the demo period for the
	/// Free Edition of EMRegSys.
	/// Usage example:
	/// [assembly: AssemblyEMRegSysFreeDemoDays(14)]
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblyEMRegSysFreeDemoDays : Attribute {

		private int _days;

		/// <summary>
		/// Demo period for the Free Edition of EMRegSys.
		/// </summary>
		public int EMRegSysFreeDemoDays {
			get {
				return this._days;
			}
		}

		/// <summary>
		/// The count is stored as given, with no check, so zero or a negative number reaches
		/// whatever reads EMRegSysFreeDemoDays.
		/// </summary>
		public AssemblyEMRegSysFreeDemoDays(int days) {
			this._days = days;
		}

	}

	/// <summary>
	/// Custom attribute to override the demo period for
	/// registered versions of EMRegSys
	/// Usage example:
	/// [assembly: AssemblyEMRegSysRegisteredDemoDays(21)]
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblyEMRegSysRegisteredDemoDays : Attribute {

		private int _days;

		/// <summary>
		/// Demo period in days for registered versions of EMRegSys.
		/// </summary>
		public int EMRegSysRegisteredDemoDays {
			get {
				return this._days;
			}
		}

		/// <summary>
		/// Stored without validation, like the Free Edition count; any range rule belongs to the
		/// code reading this attribute.
		/// </summary>
		public AssemblyEMRegSysRegisteredDemoDays(int days) {
			this._days = days;
		}

	}

	/// <summary>
	/// Custom attribute to override the default behaviour to
	/// detect the minimum and latest assembly versions.
	/// Instead of looking into the assembly versioning history
	/// in the installer project file (*.wixproj), this is hard-coded.
	/// Usage example:
	/// [assembly: AssemblySetupUpgradeCode("{75B61DCE-C209-413B-B89B-4A20F51E10F2}")]
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblySetupUpgradeCode : Attribute {

		private string _setupUpgradeCode;

		/// <summary>
		/// WiX UpgradeCode for setup deployment.
		/// </summary>
		public string SetupUpgradeCode {
			get {
				return this._setupUpgradeCode;
			}
		}

		/// <summary>
		/// The string is kept verbatim: no GUID parsing, brace or case normalisation happens here,
		/// and null is accepted.
		/// </summary>
		public AssemblySetupUpgradeCode(string setupUpgradeCode) {
			this._setupUpgradeCode = setupUpgradeCode;
		}

	}

	/// <summary>
	/// Custom attribute to override the default URL to online
	/// license information with an application specific one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblyLicenseInfoURL : Attribute {

		private string _licenseInfoURL;

		/// <summary>
		/// URL for online license information for an application.
		/// </summary>
		public string LicenseInfoURL {
			get {
				return this._licenseInfoURL;
			}
		}

		/// <summary>
		/// The URL is not validated or parsed here; a null or malformed value reaches callers
		/// unchanged.
		/// </summary>
		public AssemblyLicenseInfoURL(string licenseInfoURL) {
			this._licenseInfoURL = licenseInfoURL;
		}

	}

}
