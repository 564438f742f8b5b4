/*
 * Defines a task that holds a command line, arguments and working directory for Windows, plus a
 * separate set for macOS, and joins them into one shell-style command string for a platform. Each
 * setting is a static descriptor read and written through GetPropertyValue and SetPropertyValue.
 * InitializeProperties merges these settings with the inherited task properties into static maps,
 * built once per type and reused by later instances. A credential attaches by ID or by name, and
 * AssignObject switches the task to by-ID mode when a credential is assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TaltaBex
{

	public class RoyalCommandTask : RoyalTask
	{
		public const string ObjectTypeName = "RoyalCommandTask";
		public const string ObjectTypeFullName = "Command Task";
		public const string ObjectTypeShortName = "Command Task";

		/// <summary>
		/// The base constructor already makes the virtual InitializeProperties call, which runs
		/// this class's override. Calling it again here only reassigns the registered maps, because
		/// the static maps were built on the first pass.
		/// </summary>
		public RoyalCommandTask(RoyalStore royalStore) : base(royalStore)
		{
			this.InitializeProperties();
		}

		public override string ObjectType { get { return RoyalCommandTask.ObjectTypeName; } }
		public override string ObjectTypeFull { get { return RoyalCommandTask.ObjectTypeFullName; } }
		public override string ObjectTypeShort { get { return RoyalCommandTask.ObjectTypeShortName; } }
		public override string ObjectTypeHierarchy { get { return base.ObjectTypeHierarchy + "/" + RoyalCommandTask.ObjectTypeName; } }

		/// <summary>
		/// List info shows the same text as the clipboard, built for the store's own platform.
		/// </summary>
		protected override string ListInfoURIString { get { return ToClipboardString(); } }

		/// <summary>
		/// Builds the command from the property set of the chosen platform. overridePlatform
		/// replaces the store's platform unless it is Undefined, and any platform other than
		/// Windows or macOS yields an empty string. Blank directories and arguments are left out.
		/// Example on Windows: WorkingDirectory C:\Tools, CommandLine app.exe and Arguments -v give
		/// cd "C:\Tools" &amp; "app.exe" -v.
		/// </summary>
		public string ToClipboardString(Platforms overridePlatform=Platforms.Undefined)
		{
			var committedText = string.Empty;

			switch (overridePlatform==Platforms.Undefined ? this.Store.Platform : overridePlatform)
			{
				case Platforms.Windows:
					// On Windows the directory and the command are each wrapped in double quotes
					// and chained with &, so a path with spaces stays one token. Arguments are
					// appended without quotes.
					if (!String.IsNullOrWhiteSpace(this.WorkingDirectory))
						committedText = $"cd \"{this.WorkingDirectory}\" & \"{this.CommandLine}\"";
					else
						committedText = $"\"{this.CommandLine}\"";

					if (!String.IsNullOrWhiteSpace(this.Arguments))
						committedText += $" {this.Arguments}";
					break;


				case Platforms.OSX:
					// On macOS the parts are inserted without quotes and chained with a semicolon.
					// For example, directory /tmp and command ls -l give cd /tmp; ls -l.
					if (!String.IsNullOrWhiteSpace(this.WorkingDirectoryOSX))
						committedText = $"cd {this.WorkingDirectoryOSX}; {this.CommandLineOSX}";
					else
						committedText = this.CommandLineOSX;

					if (!String.IsNullOrWhiteSpace(this.ArgumentsOSX))
						committedText += $" {this.ArgumentsOSX}";
					break;
			}

			return committedText;
		}

		/// <summary>
		/// Returns true only in the two command modes: by ID when the mode is UseCredentialObject,
		/// or by name when it is UseCredentialObjectByName. Any other mode returns false, even if
		/// the stored ID or name matches.
		/// </summary>
		public override bool IsCredentialAssigned(RoyalCredential credential)
		{
			if ((this.CredentialMode == (int)TaskCredentialModes.UseCredentialObject && this.CredentialId == credential.ID) ||
				(this.CredentialMode == (int)TaskCredentialModes.UseCredentialObjectByName && this.CredentialName == credential.Name))
			{
				return true;
			}

			return false;
		}

		public override int RoyalObjectTypeSortOrder => 11000;

		/// <summary>
		/// CanAssignObject admits only credentials, so the type test always succeeds once reached.
		/// The task then switches to by-ID mode with the credential's ID, and CredentialName is
		/// left as it was. A refused object changes nothing and returns false.
		/// </summary>
		public override bool AssignObject(RoyalBase objectToBeAssigned)
		{
			if (this.CanAssignObject(objectToBeAssigned))
			{
				var id = objectToBeAssigned.ID;
				if (objectToBeAssigned is RoyalCredential credential)
				{
					this.CredentialMode = (int)TaskCredentialModes.UseCredentialObject;
					this.CredentialId = id;
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Each setting is a static descriptor shared by all instances, holding its name, default,
		/// display category and sort order. The instance accessors pass it to the base property
		/// store.
		/// </summary>
		private readonly static RoyalProperty<string> _CommandLineOSX = new RoyalProperty<string>(nameof(CommandLineOSX)) { DefaultValue = String.Empty, Category = "Command on macOS", FriendlyName = "Command Line", SortOrder = 10 };
		public string CommandLineOSX
		{
			get { return GetPropertyValue<string>(_CommandLineOSX); }
			set { SetPropertyValue(_CommandLineOSX, value); }
		}

		private readonly static RoyalProperty<string> _ArgumentsOSX = new RoyalProperty<string>(nameof(ArgumentsOSX)) { DefaultValue = String.Empty, Category = "Command on macOS", FriendlyName = "Arguments", SortOrder = 20 };
		public string ArgumentsOSX
		{
			get { return GetPropertyValue<string>(_ArgumentsOSX); }
			set { SetPropertyValue(_ArgumentsOSX, value); }
		}

		private readonly static RoyalProperty<string> _WorkingDirectoryOSX = new RoyalProperty<string>(nameof(WorkingDirectoryOSX)) { DefaultValue = String.Empty, Category = "Command on macOS", FriendlyName = "Working Directory", SortOrder = 30 };
		public string WorkingDirectoryOSX
		{
			get { return GetPropertyValue<string>(_WorkingDirectoryOSX); }
			set { SetPropertyValue(_WorkingDirectoryOSX, value); }
		}


		/// <summary>
		/// Defaults to true, unlike the text settings beside it, which default to empty.
		/// </summary>
		private readonly static RoyalProperty<bool> _ExecuteInTerminalOSX = new RoyalProperty<bool>(nameof(ExecuteInTerminalOSX)) { DefaultValue = true, Category = "Command on macOS", FriendlyName = "Execute in Terminal", SortOrder = 40 };
		public bool ExecuteInTerminalOSX
		{
			get { return GetPropertyValue<bool>(_ExecuteInTerminalOSX); }
			set { SetPropertyValue(_ExecuteInTerminalOSX, value); }
		}

		private readonly static RoyalProperty<string> _CommandLine = new RoyalProperty<string>(nameof(CommandLine)) { DefaultValue = String.Empty, Category = "Command on Windows", FriendlyName = "Command Line", SortOrder = 10 };
		public string CommandLine
		{
			get { return GetPropertyValue<string>(_CommandLine); }
			set { SetPropertyValue(_CommandLine, value); }
		}

		private readonly static RoyalProperty<string> _Arguments = new RoyalProperty<string>(nameof(Arguments)) { DefaultValue = String.Empty, Category = "Command on Windows", FriendlyName = "Arguments", SortOrder = 20 };
		public string Arguments
		{
			get { return GetPropertyValue<string>(_Arguments); }
			set { SetPropertyValue(_Arguments, value); }
		}

		private readonly static RoyalProperty<string> _WorkingDirectory = new RoyalProperty<string>(nameof(WorkingDirectory)) { DefaultValue = String.Empty, Category = "Command on Windows", FriendlyName = "Working Directory", SortOrder = 30 };
		public string WorkingDirectory
		{
			get { return GetPropertyValue<string>(_WorkingDirectory); }
			set { SetPropertyValue(_WorkingDirectory, value); }
		}


		/// <summary>
		/// These join the inherited Credentials category, where SortOrder 60 and 70 place them
		/// after the base credential fields at 10 to 50.
		/// </summary>
		private readonly static RoyalProperty<bool> _LoadUserProfile = new RoyalProperty<bool>(nameof(LoadUserProfile)) { DefaultValue = false, Category = "Credentials", FriendlyName = "Load User Profile", SortOrder = 60 };
		public bool LoadUserProfile
		{
			get { return GetPropertyValue<bool>(_LoadUserProfile); }
			set { SetPropertyValue(_LoadUserProfile, value); }
		}

		private readonly static RoyalProperty<bool> _RunAsCredential = new RoyalProperty<bool>(nameof(RunAsCredential)) { DefaultValue = true, Category = "Credentials", FriendlyName = "Run as Credential", SortOrder = 70 };
		public bool RunAsCredential
		{
			get { return GetPropertyValue<bool>(_RunAsCredential); }
			set { SetPropertyValue(_RunAsCredential, value); }
		}


		private readonly static Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
		{
			{ nameof(CommandLineOSX), _CommandLineOSX },
			{ nameof(ArgumentsOSX), _ArgumentsOSX },
			{ nameof(WorkingDirectoryOSX), _WorkingDirectoryOSX },
			{ nameof(ExecuteInTerminalOSX), _ExecuteInTerminalOSX },

			{ nameof(CommandLine), _CommandLine },
			{ nameof(Arguments), _Arguments },
			{ nameof(WorkingDirectory), _WorkingDirectory },

			{ nameof(LoadUserProfile), _LoadUserProfile },
			{ nameof(RunAsCredential), _RunAsCredential },
		};

		/// <summary>
		/// Hides the base field of the same name so this type keeps its own merged map. It stays
		/// null until the first InitializeProperties call.
		/// </summary>
		protected static new Dictionary<string, RoyalPropertyBase> AllProperties = null;

		/// <summary>
		/// Empty, so the merged password map holds just the inherited entries.
		/// </summary>
		private readonly static Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
		{
		};

		protected static new Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;


		/// <summary>
		/// base.InitializeProperties must run first: it builds the RoyalTask maps that are copied
		/// below. It also registers those base maps, which the assignments below then replace with
		/// this type's larger maps.
		/// </summary>
		protected override void InitializeProperties()
		{
			base.InitializeProperties();

			// Inherit all the properties from the baseclass and add new ones.
			if (RoyalCommandTask.AllProperties == null)
			{
				// Copies the base map so that map itself is not extended. Assigning by key lets a
				// local entry replace an inherited one with the same name instead of throwing.
				var all = new Dictionary<string, RoyalPropertyBase>(RoyalTask.AllProperties);
				foreach (var local in LocalProperties.ToList())
				{
					all[local.Key] = local.Value;
				}
				RoyalCommandTask.AllProperties = all;
			}

			this.RegisteredProperties = RoyalCommandTask.AllProperties;


			// Inherit all the properties from the baseclass and add new ones.
			if (RoyalCommandTask.PasswordProperties == null)
			{
				var all = new Dictionary<string, RoyalPasswordProperty>(RoyalTask.PasswordProperties);
				foreach (var local in LocalPasswordProperties.ToList())
				{
					all[local.Key] = local.Value;
				}
				RoyalCommandTask.PasswordProperties = all;
			}

			this.RegisteredPasswordProperties = RoyalCommandTask.PasswordProperties;
		}
	}
}
