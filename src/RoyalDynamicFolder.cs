/*
 * Defines the folder object type whose contents are described by a script. It declares one key,
 * two platform flags, a file extension and two sample scripts per interpreter. Each folder sample
 * emits a JSON document with an "Objects" array, and each credential sample emits a JSON object
 * with "Username" and "Password". Static property descriptors hold the interpreter choice, script
 * text, token settings and the reload/persist flags, and the typed accessors read and write them
 * through GetPropertyValue and SetPropertyValue. Every constructor call runs InitializeProperties.
 * On first use it builds static tables that merge the RoyalFolder tables with the local
 * descriptors, then points each instance at those shared dictionaries.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex {
    /// <summary>
    /// Folder subtype that adds the script and token settings to everything RoyalFolder registers,
    /// and reports its own type names and hierarchy.
    /// </summary>
    public class RoyalDynamicFolder : RoyalFolder {

		/// <summary>
		/// Storage type name, returned by ObjectType and appended as the last segment of
		/// ObjectTypeHierarchy.
		/// </summary>
		public const String ObjectTypeName = "RoyalDynamicFolder";
		public const String ObjectTypeFullName = "Dynamic Folder";
		public const String ObjectTypeShortName = "Dynamic Folder";
		
		#region Interpreter Constants
			
		public const string SHELL_NAME_SYSTEM_DEFAULT = "";
		/// <summary>
		/// Shell names given as their command names. The system-default entry stands alongside them
		/// as a separate choice.
		/// </summary>
		public const string SHELL_NAME_BASH = "bash";
		public const string SHELL_NAME_ZSH = "zsh";
		
		#region JSON

		/// <summary>
		/// Every interpreter region follows the same layout: a key string, a Mac support flag, a
		/// Windows support flag, an extension without a leading dot, a folder sample and a DYNCRED
		/// sample for credential scripts. This JSON key is also the default of both interpreter
		/// properties.
		/// </summary>
		public const String SCRIPT_INTERPRETER_KEY_JSON = "json";
		public const bool SCRIPT_INTERPRETER_JSON_MACSUPPORT = true;
		public const bool SCRIPT_INTERPRETER_JSON_WINSUPPORT = true;
		public const string SCRIPT_INTERPRETER_JSON_FILEEXTENSION = "json";
		/// <summary>
		/// Plain JSON form of what the other folder samples produce. A Credential carries ID
		/// "000001", and a TerminalConnection inside the "Connections" folder points back to it
		/// through CredentialID "000001". The literals use \r\n and tabs, so the samples carry CRLF
		/// line breaks.
		/// </summary>
		public const string SCRIPT_INTERPRETER_JSON_SAMPLE = "{\r\n\t\"Objects\": [\r\n\t\t{\r\n\t\t\t\"Type\": \"Credential\",\r\n\t\t\t\"Name\": \"Root\",\r\n\t\t\t\"Username\": \"root\",\r\n\t\t\t\"Password\": \"!ehrfew9fe9gew7rgew@\",\r\n\t\t\t\"ID\": \"000001\",\r\n\t\t\t\"Path\": \"/Credentials\"\r\n\t\t}, {\r\n\t\t\t\"Type\": \"Folder\",\r\n\t\t\t\"Name\": \"Connections\",\r\n\t\t\t\"Objects\": [\r\n\t\t\t\t{\r\n\t\t\t\t\t\"Type\": \"TerminalConnection\",\r\n\t\t\t\t\t\"TerminalConnectionType\": \"SSH\",\r\n\t\t\t\t\t\"Name\": \"VM01\",\r\n\t\t\t\t\t\"ComputerName\": \"vm01\",\r\n\t\t\t\t\t\"CredentialID\": \"000001\"\r\n\t\t\t\t}\r\n\t\t\t]\r\n\t\t}\r\n\t]\r\n}";
		/// <summary>
		/// Credential samples return a single object with only Username and Password, with no
		/// Objects array.
		/// </summary>
		public const string SCRIPT_INTERPRETER_JSON_DYNCRED_SAMPLE = "{\r\n\t\"Username\": \"user\",\r\n\t\"Password\": \"pass\"\r\n}";
		
		#endregion
		
		#region Bash
		
		public const String SCRIPT_INTERPRETER_KEY_BASH = "bash";
		public const bool SCRIPT_INTERPRETER_BASH_MACSUPPORT = true;
		public const bool SCRIPT_INTERPRETER_BASH_WINSUPPORT = true;
		public const string SCRIPT_INTERPRETER_BASH_FILEEXTENSION = "sh";
		/// <summary>
		/// The bash sample echoes the JSON inside single quotes. The JSON contains no single quote,
		/// so the shell prints it without interpreting anything inside.
		/// </summary>
		public const string SCRIPT_INTERPRETER_BASH_SAMPLE = "echo '{\r\n\t\"Objects\": [\r\n\t\t{\r\n\t\t\t\"Type\": \"Credential\",\r\n\t\t\t\"Name\": \"Root\",\r\n\t\t\t\"Username\": \"root\",\r\n\t\t\t\"Password\": \"!ehrfew9fe9gew7rgew@\",\r\n\t\t\t\"ID\": \"000001\",\r\n\t\t\t\"Path\": \"/Credentials\"\r\n\t\t}, {\r\n\t\t\t\"Type\": \"Folder\",\r\n\t\t\t\"Name\": \"Connections\",\r\n\t\t\t\"Objects\": [\r\n\t\t\t\t{\r\n\t\t\t\t\t\"Type\": \"TerminalConnection\",\r\n\t\t\t\t\t\"TerminalConnectionType\": \"SSH\",\r\n\t\t\t\t\t\"Name\": \"VM01\",\r\n\t\t\t\t\t\"ComputerName\": \"vm01\",\r\n\t\t\t\t\t\"CredentialID\": \"000001\"\r\n\t\t\t\t}\r\n\t\t\t]\r\n\t\t}\r\n\t]\r\n}'";
		public const string SCRIPT_INTERPRETER_BASH_DYNCRED_SAMPLE = "echo '{\r\n\t\"Username\": \"user\",\r\n\t\"Password\": \"pass\"\r\n}'";
		
		#endregion
		
		#region Python
		
		public const String SCRIPT_INTERPRETER_KEY_PYTHON = "python";
		public const bool SCRIPT_INTERPRETER_PYTHON_MACSUPPORT = true;
		public const bool SCRIPT_INTERPRETER_PYTHON_WINSUPPORT = true;
		public const string SCRIPT_INTERPRETER_PYTHON_FILEEXTENSION = "py";
		/// <summary>
		/// The Python sample builds a dict and prints json.dumps of it. With no indent argument the
		/// printed JSON is on one line, unlike the tabbed layout in the source.
		/// </summary>
		public const string SCRIPT_INTERPRETER_PYTHON_SAMPLE = "import json\r\n\r\njsonStr = json.dumps(\r\n\t{\r\n\t\t\"Objects\": [\r\n\t\t\t{\r\n\t\t\t\t\"Type\": \"Credential\",\r\n\t\t\t\t\"Name\": \"Root\",\r\n\t\t\t\t\"Username\": \"root\",\r\n\t\t\t\t\"Password\": \"!ehrfew9fe9gew7rgew@\",\r\n\t\t\t\t\"ID\": \"000001\",\r\n\t\t\t\t\"Path\": \"/Credentials\"\r\n\t\t\t}, {\r\n\t\t\t\t\"Type\": \"Folder\",\r\n\t\t\t\t\"Name\": \"Connections\",\r\n\t\t\t\t\"Objects\": [\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\t\"Type\": \"TerminalConnection\",\r\n\t\t\t\t\t\t\"TerminalConnectionType\": \"SSH\",\r\n\t\t\t\t\t\t\"Name\": \"VM01\",\r\n\t\t\t\t\t\t\"ComputerName\": \"vm01\",\r\n\t\t\t\t\t\t\"CredentialID\": \"000001\"\r\n\t\t\t\t\t}\r\n\t\t\t\t]\r\n\t\t\t}\r\n\t\t]\r\n\t}\r\n)\r\n\r\nprint(jsonStr)";
		public const string SCRIPT_INTERPRETER_PYTHON_DYNCRED_SAMPLE = "import json\r\n\r\njsonStr = json.dumps(\r\n\t{\r\n\t\t\"Username\": \"user\",\r\n\t\t\"Password\": \"pass\"\r\n\t}\r\n)\r\n\r\nprint(jsonStr)";
		
		/***
		 * Python version selection constants
		 */
		public const int SCRIPT_INTERPRETER_PYTHON_VERSION_AUTOMATIC = 0;
		/// <summary>
		/// The non-automatic selectors equal the Python major version they pick, 2 or 3. The
		/// automatic choice is 0, which matches neither.
		/// </summary>
		public const int SCRIPT_INTERPRETER_PYTHON_VERSION_2_OR_OLDER = 2;
		public const int SCRIPT_INTERPRETER_PYTHON_VERSION_3 = 3;
		
		#endregion
		
		#region Perl
		
		public const String SCRIPT_INTERPRETER_KEY_PERL = "perl";
		public const bool SCRIPT_INTERPRETER_PERL_MACSUPPORT = true;
		public const bool SCRIPT_INTERPRETER_PERL_WINSUPPORT = true;
		public const string SCRIPT_INTERPRETER_PERL_FILEEXTENSION = "pl";
		/// <summary>
		/// The Perl sample uses a single-quoted heredoc (&lt;&lt;'END_MESSAGE'), so the $ and @
		/// characters in the JSON are printed literally instead of being interpolated.
		/// </summary>
		public const string SCRIPT_INTERPRETER_PERL_SAMPLE = "# Strict and warnings are recommended.\r\nuse strict;\r\nuse warnings;\r\n\r\n# Print some JSON\r\nmy $json = <<'END_MESSAGE';\r\n{\r\n\t\"Objects\": [\r\n\t\t{\r\n\t\t\t\"Type\": \"Credential\",\r\n\t\t\t\"Name\": \"Root\",\r\n\t\t\t\"Username\": \"root\",\r\n\t\t\t\"Password\": \"!ehrfew9fe9gew7rgew@\",\r\n\t\t\t\"ID\": \"000001\",\r\n\t\t\t\"Path\": \"/Credentials\"\r\n\t\t}, {\r\n\t\t\t\"Type\": \"Folder\",\r\n\t\t\t\"Name\": \"Connections\",\r\n\t\t\t\"Objects\": [\r\n\t\t\t\t{\r\n\t\t\t\t\t\"Type\": \"TerminalConnection\",\r\n\t\t\t\t\t\"TerminalConnectionType\": \"SSH\",\r\n\t\t\t\t\t\"Name\": \"VM01\",\r\n\t\t\t\t\t\"ComputerName\": \"vm01\",\r\n\t\t\t\t\t\"CredentialID\": \"000001\"\r\n\t\t\t\t}\r\n\t\t\t]\r\n\t\t}\r\n\t]\r\n}\r\nEND_MESSAGE\r\n\r\nprint $json;";
		public const string SCRIPT_INTERPRETER_PERL_DYNCRED_SAMPLE = "# Strict and warnings are recommended.\r\nuse strict;\r\nuse warnings;\r\n\r\n# Print some JSON\r\nmy $json = <<'END_MESSAGE';\r\n{\r\n\t\"Username\": \"user\",\r\n\t\"Password\": \"pass\"\r\n}\r\nEND_MESSAGE\r\n\r\nprint $json;";
		
		#endregion
		
		#region PHP
		
		public const String SCRIPT_INTERPRETER_KEY_PHP = "php";
		public const bool SCRIPT_INTERPRETER_PHP_MACSUPPORT = true;
		public const bool SCRIPT_INTERPRETER_PHP_WINSUPPORT = true;
		public const string SCRIPT_INTERPRETER_PHP_FILEEXTENSION = "php";
		/// <summary>
		/// The PHP sample builds nested associative arrays, json_encode turns them into a JSON
		/// string, and echo writes that string out.
		/// </summary>
		public const string SCRIPT_INTERPRETER_PHP_SAMPLE = "$arr = array(\r\n\t\"Objects\" => [\r\n\t\tarray(\r\n\t\t\t\"Type\" => \"Credential\",\r\n\t\t\t\"Name\" => \"Root\",\r\n\t\t\t\"Username\" => \"root\",\r\n\t\t\t\"Password\" => \"!ehrfew9fe9gew7rgew@\",\r\n\t\t\t\"ID\" => \"000001\",\r\n\t\t\t\"Path\" => \"/Credentials\"\r\n\t\t),\r\n\t\tarray(\r\n\t\t\t\"Type\" => \"Folder\",\r\n\t\t\t\"Name\" => \"Connections\",\r\n\t\t\t\"Objects\" => [\r\n\t\t\t\tarray(\r\n\t\t\t\t\t\"Type\" => \"TerminalConnection\",\r\n\t\t\t\t\t\"TerminalConnectionType\" => \"SSH\",\r\n\t\t\t\t    \"Name\" => \"VM01\",\r\n\t\t\t\t    \"ComputerName\" => \"vm01\",\r\n\t\t\t\t\t\"CredentialID\" => \"000001\"\r\n\t\t\t\t)\r\n\t\t\t]\r\n\t\t)\r\n\t]\r\n);\r\n\r\n$json = json_encode($arr);\r\n\r\necho($json);";
		public const string SCRIPT_INTERPRETER_PHP_DYNCRED_SAMPLE = "$arr = array(\r\n\t\"Username\" => \"user\",\r\n\t\"Password\" => \"pass\"\r\n);\r\n\r\n$json = json_encode($arr);\r\n\r\necho($json);";

		#endregion
		
		#region Ruby
		
		public const String SCRIPT_INTERPRETER_KEY_RUBY = "ruby";
		public const bool SCRIPT_INTERPRETER_RUBY_MACSUPPORT = true;
		public const bool SCRIPT_INTERPRETER_RUBY_WINSUPPORT = true;
		public const string SCRIPT_INTERPRETER_RUBY_FILEEXTENSION = "rb";
		/// <summary>
		/// The Ruby sample uses symbol keys. to_json writes them as plain string keys, so the
		/// output matches the JSON sample's field names.
		/// </summary>
		public const string SCRIPT_INTERPRETER_RUBY_SAMPLE = "require 'json'\r\n\r\nresult = {\r\n\t:Objects => [\r\n\t\t{\r\n\t\t\t:Type => \"Credential\",\r\n\t\t\t:Name => \"Root\",\r\n\t\t\t:Username => \"root\",\r\n\t\t\t:Password => \"!ehrfew9fe9gew7rgew@\",\r\n\t\t\t:ID => \"000001\",\r\n\t\t\t:Path => \"/Credentials\"\r\n\t\t},\r\n\t\t{\r\n\t\t\t:Type => \"Folder\",\r\n\t\t\t:Name => \"Connections\",\r\n\t\t\t:Objects => [\r\n\t\t\t\t{\r\n\t\t\t\t\t:Type => \"TerminalConnection\",\r\n\t\t\t\t\t:TerminalConnectionType => \"SSH\",\r\n\t\t\t\t\t:Name => \"VM01\",\r\n\t\t\t\t\t:ComputerName => \"vm01\",\r\n\t\t\t\t\t:CredentialID => \"000001\"\r\n\t\t\t\t}\r\n\t\t\t]\r\n\t\t}\r\n\t]\r\n}\r\n\r\nputs result.to_json";
		public const string SCRIPT_INTERPRETER_RUBY_DYNCRED_SAMPLE = "require 'json'\r\n\r\nresult = {\r\n\t:Username => \"user\",\r\n\t:Password => \"pass\"\r\n}\r\n\r\nputs result.to_json";
		#endregion
		
		#region AppleScript
		
		/// <summary>
		/// The AppleScript sample returns one string literal in which every JSON quote is escaped
		/// as \". Only the Mac flag is set.
		/// </summary>
		public const String SCRIPT_INTERPRETER_KEY_APPLESCRIPT = "applescript";
		public const bool SCRIPT_INTERPRETER_APPLESCRIPT_MACSUPPORT = true;
		public const bool SCRIPT_INTERPRETER_APPLESCRIPT_WINSUPPORT = false;
		public const string SCRIPT_INTERPRETER_APPLESCRIPT_FILEEXTENSION = "scpt";
		public const string SCRIPT_INTERPRETER_APPLESCRIPT_SAMPLE = "return \"{\r\n\t\\\"Objects\\\": [\r\n\t\t{\r\n\t\t\t\\\"Type\\\": \\\"Credential\\\",\r\n\t\t\t\\\"Name\\\": \\\"Root\\\",\r\n\t\t\t\\\"Username\\\": \\\"root\\\",\r\n\t\t\t\\\"Password\\\": \\\"!ehrfew9fe9gew7rgew@\\\",\r\n\t\t\t\\\"ID\\\": \\\"000001\\\",\r\n\t\t\t\\\"Path\\\": \\\"/Credentials\\\"\r\n\t\t}, {\r\n\t\t\t\\\"Type\\\": \\\"Folder\\\",\r\n\t\t\t\\\"Name\\\": \\\"Connections\\\",\r\n\t\t\t\\\"Objects\\\": [\r\n\t\t\t\t{\r\n\t\t\t\t\t\\\"Type\\\": \\\"TerminalConnection\\\",\r\n\t\t\t\t\t\\\"TerminalConnectionType\\\": \\\"SSH\\\",\r\n\t\t\t\t\t\\\"Name\\\": \\\"VM01\\\",\r\n\t\t\t\t\t\\\"ComputerName\\\": \\\"vm01\\\",\r\n\t\t\t\t\t\\\"CredentialID\\\": \\\"000001\\\"\r\n\t\t\t\t}\r\n\t\t\t]\r\n\t\t}\r\n\t]\r\n}\"";
		public const string SCRIPT_INTERPRETER_APPLESCRIPT_DYNCRED_SAMPLE = "return \"{\r\n\t\\\"Username\\\": \\\"user\\\",\r\n\t\\\"Password\\\": \\\"pass\\\"\r\n}\"";
		/// <summary>
		/// Key for JavaScript run through the AppleScript host. It shares the "scpt" extension with
		/// plain AppleScript, so the extension alone does not tell the two apart.
		/// </summary>
		public const string SCRIPT_INTERPRETER_KEY_APPLESCRIPT_JAVASCRIPT = "applescript-javascript";
		public const bool SCRIPT_INTERPRETER_APPLESCRIPT_JAVASCRIPT_MACSUPPORT = true;
		public const bool SCRIPT_INTERPRETER_APPLESCRIPT_JAVASCRIPT_WINSUPPORT = false;
		public const string SCRIPT_INTERPRETER_APPLESCRIPT_JAVASCRIPT_FILEEXTENSION = "scpt";
		/// <summary>
		/// The sample calls main() before the function is declared. This works because JavaScript
		/// hoists function declarations, and the script's result is the string from JSON.stringify.
		/// </summary>
		public const string SCRIPT_INTERPRETER_APPLESCRIPT_JAVASCRIPT_SAMPLE = "var app = Application.currentApplication();\r\napp.includeStandardAdditions = true;\r\n\r\nmain();\r\n\r\nfunction main() {\r\n\tvar store = {\r\n\t\t\"Objects\": [\r\n\t\t\t{\r\n\t\t\t\t\"Type\": \"Credential\",\r\n\t\t\t\t\"Name\": \"Root\",\r\n\t\t\t\t\"Username\": \"root\",\r\n\t\t\t\t\"Password\": \"!ehrfew9fe9gew7rgew@\",\r\n\t\t\t\t\"ID\": \"000001\",\r\n\t\t\t\t\"Path\": \"/Credentials\"\r\n\t\t\t}, {\r\n\t\t\t\t\"Type\": \"Folder\",\r\n\t\t\t\t\"Name\": \"Connections\",\r\n\t\t\t\t\"Objects\": [\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\t\"Type\": \"TerminalConnection\",\r\n\t\t\t\t\t\t\"TerminalConnectionType\": \"SSH\",\r\n\t\t\t\t\t\t\"Name\": \"VM01\",\r\n\t\t\t\t\t\t\"ComputerName\": \"vm01\",\r\n\t\t\t\t\t\t\"CredentialID\": \"000001\"\r\n\t\t\t\t\t}\r\n\t\t\t\t]\r\n\t\t\t}\r\n\t\t]\r\n\t};\r\n\t\r\n\tvar jsonStore = JSON.stringify(store);\r\n\t\r\n\treturn jsonStore;\r\n}";
		public const string SCRIPT_INTERPRETER_APPLESCRIPT_JAVASCRIPT_DYNCRED_SAMPLE = "var app = Application.currentApplication();\r\napp.includeStandardAdditions = true;\r\n\r\nmain();\r\n\r\nfunction main() {\r\n\tvar cred = {\r\n\t\t\"Username\": \"user\",\r\n\t\t\"Password\": \"pass\"\r\n\t};\r\n\t\r\n\tvar jsonCred = JSON.stringify(cred);\r\n\t\r\n\treturn jsonCred;\r\n}";
		#endregion
		
		#region Swift
		
		public const String SCRIPT_INTERPRETER_KEY_SWIFT = "swift";
		public const bool SCRIPT_INTERPRETER_SWIFT_MACSUPPORT = true;
		public const bool SCRIPT_INTERPRETER_SWIFT_WINSUPPORT = false;
		public const string SCRIPT_INTERPRETER_SWIFT_FILEEXTENSION = "swift";
		/// <summary>
		/// The Swift sample serialises with .prettyPrinted and force-unwraps the UTF-8 string
		/// conversion. It prints only when JSONSerialization succeeds, so a failure prints nothing.
		/// </summary>
		public const string SCRIPT_INTERPRETER_SWIFT_SAMPLE = "import Foundation\r\n\r\nlet result: [String: Any] = [\r\n\t\"Objects\": [\r\n\t\t[\r\n\t\t\t\"Type\": \"Credential\",\r\n\t\t\t\"Name\": \"Root\",\r\n\t\t\t\"Username\": \"root\",\r\n\t\t\t\"Password\": \"!ehrfew9fe9gew7rgew@\",\r\n\t\t\t\"ID\": \"000001\",\r\n\t\t\t\"Path\": \"Credentials\"\r\n\t\t],\r\n\t\t[\r\n\t\t\t\"Type\": \"Folder\",\r\n\t\t\t\"Name\": \"Connections\",\r\n\t\t\t\"Objects\": [\r\n\t\t\t\t[\r\n\t\t\t\t\t\"Type\": \"TerminalConnection\",\r\n\t\t\t\t\t\"TerminalConnectionType\": \"SSH\",\r\n\t\t\t\t\t\"Name\": \"VM01\",\r\n\t\t\t\t\t\"ComputerName\": \"vm01\",\r\n\t\t\t\t\t\"CredentialID\": \"000001\"\r\n\t\t\t\t]\r\n\t\t\t]\r\n\t\t]\r\n\t]\r\n]\r\n\r\nif let resultJSONData = try? JSONSerialization.data(\r\n\twithJSONObject: result,\r\n\toptions: .prettyPrinted) {\r\n    let json = String(data: resultJSONData, encoding: .utf8)!\r\n    print(json)\r\n}";
		public const string SCRIPT_INTERPRETER_SWIFT_DYNCRED_SAMPLE = "import Foundation\r\n\r\nlet result: [String: Any] = [\r\n\t\"Username\": \"user\",\r\n\t\"Password\": \"pass\"\r\n]\r\n\r\nif let resultJSONData = try? JSONSerialization.data(\r\n\twithJSONObject: result,\r\n\toptions: .prettyPrinted) {\r\n    let json = String(data: resultJSONData, encoding: .utf8)!\r\n    print(json)\r\n}";
		#endregion

		#region PowerShell
		
		public const String SCRIPT_INTERPRETER_KEY_POWERSHELL = "powershell";
		public const bool SCRIPT_INTERPRETER_POWERSHELL_MACSUPPORT = true;
		public const bool SCRIPT_INTERPRETER_POWERSHELL_WINSUPPORT = true;
		public const string SCRIPT_INTERPRETER_POWERSHELL_FILEEXTENSION = "ps1";
		/// <summary>
		/// Setting $ErrorActionPreference to Stop makes any error end the script. -Depth 100 is
		/// needed because ConvertTo-Json otherwise stops at a shallow depth. The folder → Objects →
		/// entry → Objects → connection nesting here goes deeper than that limit.
		/// </summary>
		public const string SCRIPT_INTERPRETER_POWERSHELL_SAMPLE = "$ErrorActionPreference = \"Stop\"\r\n\r\n@{\r\n    Objects = @(\r\n        @{\r\n            Type = \"Credential\";\r\n            Name = \"Root\";\r\n            Username = \"root\";\r\n            Password = \"!ehrfew9fe9gew7rgew@\";\r\n            ID = \"000001\";\r\n            Path = \"/Credentials\";\r\n        },\r\n        @{\r\n            Type = \"Folder\";\r\n            Name = \"Connections\";\r\n            Objects = @(\r\n                @{\r\n                    Type = \"TerminalConnection\";\r\n                    TerminalConnectionType = \"SSH\";\r\n                    Name = \"VM01\";\r\n                    ComputerName = \"vm01\";\r\n                    CredentialID = \"000001\";\r\n                };\r\n            );\r\n        }\r\n    )\r\n} |\r\nConvertTo-Json -Depth 100 |\r\nWrite-Host";
		public const string SCRIPT_INTERPRETER_POWERSHELL_DYNCRED_SAMPLE = "$ErrorActionPreference = \"Stop\"\r\n\r\n@{\r\n    Username = \"user\";\r\n    Password = \"pass\";\r\n} |\r\nConvertTo-Json -Depth 100 |\r\nWrite-Host";
		#endregion

		#region JavaScript
		
		/// <summary>
		/// Only the Mac flag is set for this interpreter, as with the other script kinds run
		/// through the Mac scripting host.
		/// </summary>
		public const String SCRIPT_INTERPRETER_KEY_JAVASCRIPT = "javascript";
		public const bool SCRIPT_INTERPRETER_JAVASCRIPT_MACSUPPORT = true;
		public const bool SCRIPT_INTERPRETER_JAVASCRIPT_WINSUPPORT = false;
		public const string SCRIPT_INTERPRETER_JAVASCRIPT_FILEEXTENSION = "js";
		public const string SCRIPT_INTERPRETER_JAVASCRIPT_SAMPLE = "return main();\r\n\r\nfunction main() {\r\n\tvar store = {\r\n\t\t\"Objects\": [\r\n\t\t\t{\r\n\t\t\t\t\"Type\": \"Credential\",\r\n\t\t\t\t\"Name\": \"Root\",\r\n\t\t\t\t\"Username\": \"root\",\r\n\t\t\t\t\"Password\": \"!ehrfew9fe9gew7rgew@\",\r\n\t\t\t\t\"ID\": \"000001\",\r\n\t\t\t\t\"Path\": \"/Credentials\"\r\n\t\t\t}, {\r\n\t\t\t\t\"Type\": \"Folder\",\r\n\t\t\t\t\"Name\": \"Connections\",\r\n\t\t\t\t\"Objects\": [\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\t\"Type\": \"TerminalConnection\",\r\n\t\t\t\t\t\t\"TerminalConnectionType\": \"SSH\",\r\n\t\t\t\t\t\t\"Name\": \"VM01\",\r\n\t\t\t\t\t\t\"ComputerName\": \"vm01\",\r\n\t\t\t\t\t\t\"CredentialID\": \"000001\"\r\n\t\t\t\t\t}\r\n\t\t\t\t]\r\n\t\t\t}\r\n\t\t]\r\n\t};\r\n\t\r\n\tvar jsonStore = JSON.stringify(store);\r\n\t\r\n\treturn jsonStore;\r\n}";
		public const string SCRIPT_INTERPRETER_JAVASCRIPT_DYNCRED_SAMPLE = "return main();\r\n\r\nfunction main() {\r\n\tvar cred = {\r\n\t\t\"Username\": \"user\",\r\n\t\t\"Password\": \"pass\"\r\n\t};\r\n\t\r\n\tvar jsonCred = JSON.stringify(cred);\r\n\t\r\n\treturn jsonCred;\r\n}";
		#endregion

		#endregion

		#region Properties

		/// <summary>
		/// Each descriptor is static and shared by every instance. It supplies the storage key, the
		/// default, the editor category, the display name and the order within its category.
		/// Per-object values pass through GetPropertyValue and SetPropertyValue with the descriptor
		/// as the handle.
		/// </summary>
		static readonly RoyalProperty<bool> _AutoReloadContents = new RoyalProperty<bool>("AutoReloadContents", false) {
			DefaultValue = false, Category = "Advanced", FriendlyName = "Automatically Reload Contents", SortOrder = 10,
			IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Only the stored flag. Whether persisting is possible for the current document is
		/// computed separately by PersistContentsAllowed.
		/// </summary>
		static readonly RoyalProperty<bool> _PersistContents = new RoyalProperty<bool>("PersistContents", false) {
			DefaultValue = false, Category = "Advanced", FriendlyName = "Persist Contents", SortOrder = 20,
			IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Integer mode, defaulting to 0. The meaning of each value is not defined in this class.
		/// </summary>
		static readonly RoyalProperty<int> _DynamicFolderScriptTokenMode = new RoyalProperty<int>("DynamicFolderScriptTokenMode", false) {
			DefaultValue = 0, Category = "Advanced", FriendlyName = "Dynamic Folder Script Token Mode", SortOrder = 30,
			IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Default prefix "DynFolder_". The credential counterpart defaults to "DynCredential_", so
		/// the two prefixes differ unless changed.
		/// </summary>
		static readonly RoyalProperty<string> _DynamicFolderScriptEnvironmentPrefix = new RoyalProperty<string>("DynamicFolderScriptEnvironmentPrefix", false) {
			DefaultValue = "DynFolder_", Category = "Advanced", FriendlyName = "Dynamic Folder Script Environment Prefix", SortOrder = 40,
			IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};

		/// <summary>
		/// The default is one zero-length array held by a static descriptor. Every folder without
		/// its own value shares it, and having no elements it cannot be altered in place.
		/// </summary>
		static readonly RoyalProperty<string[]> _DynamicFolderScriptTokens = new RoyalProperty<string[]>("DynamicFolderScriptTokens", false) {
			DefaultValue = new string[0], Category = "Advanced", FriendlyName = "Dynamic Folder Script Tokens", SortOrder = 50,
			IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Credential-script counterpart of the folder token mode, also defaulting to 0 and stored
		/// independently.
		/// </summary>
		static readonly RoyalProperty<int> _DynamicCredentialScriptTokenMode = new RoyalProperty<int>("DynamicCredentialScriptTokenMode", false) {
			DefaultValue = 0, Category = "Advanced", FriendlyName = "Dynamic Credential Script Token Mode", SortOrder = 60,
			IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};

		static readonly RoyalProperty<string> _DynamicCredentialScriptEnvironmentPrefix = new RoyalProperty<string>("DynamicCredentialScriptEnvironmentPrefix", false) {
			DefaultValue = "DynCredential_", Category = "Advanced", FriendlyName = "Dynamic Credential Script Environment Prefix", SortOrder = 70,
			IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};

		static readonly RoyalProperty<string[]> _DynamicCredentialScriptTokens = new RoyalProperty<string[]>("DynamicCredentialScriptTokens", false) {
			DefaultValue = new string[0], Category = "Advanced", FriendlyName = "Dynamic Credential Script Tokens", SortOrder = 80,
			IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Expected to hold one of the SCRIPT_INTERPRETER_KEY_* strings, defaulting to "json".
		/// Nothing in this class checks the value against that list. SortOrder 0 puts it first in
		/// the Script category.
		/// </summary>
		static readonly RoyalProperty<string> _ScriptInterpreter = new RoyalProperty<string>("ScriptInterpreter", false) {
			DefaultValue = SCRIPT_INTERPRETER_KEY_JSON, Category = "Script", FriendlyName = "Script Interpreter", SortOrder = 0,
			IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Script text defaulting to string.Empty. Its language is given by ScriptInterpreter.
		/// </summary>
		static readonly RoyalProperty<string> _ScriptContent = new RoyalProperty<string>("ScriptContent", false) {
			DefaultValue = string.Empty, Category = "Script", FriendlyName = "Script Content", SortOrder = 10,
			IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Chosen separately from ScriptInterpreter, so a folder script and its credential script
		/// may use different interpreters.
		/// </summary>
		static readonly RoyalProperty<string> _DynamicCredentialScriptInterpreter = new RoyalProperty<string>("DynamicCredentialScriptInterpreter", false) {
			DefaultValue = SCRIPT_INTERPRETER_KEY_JSON, Category = "Script", FriendlyName = "Dynamic Credential Script Interpreter", SortOrder = 20,
			IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};

		static readonly RoyalProperty<string> _DynamicCredentialScriptContent = new RoyalProperty<string>("DynamicCredentialScriptContent", false) {
			DefaultValue = string.Empty, Category = "Script", FriendlyName = "Dynamic Credential Script Content", SortOrder = 30,
			IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, IsMessageProperty = false, SkipIsModifiedCheck = false
		};
		
		/// <summary>
		/// Twelve entries, each keyed by the same name the descriptor was built with.
		/// InitializeProperties lays these over the base table, so a key equal to a base key
		/// replaces the inherited descriptor.
		/// </summary>
		static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
                {
		            {"AutoReloadContents", _AutoReloadContents}, 
		            {"PersistContents", _PersistContents}, 
		            {"DynamicFolderScriptTokenMode", _DynamicFolderScriptTokenMode}, 
		            {"DynamicFolderScriptEnvironmentPrefix", _DynamicFolderScriptEnvironmentPrefix}, 
		            {"DynamicFolderScriptTokens", _DynamicFolderScriptTokens}, 
		            {"DynamicCredentialScriptTokenMode", _DynamicCredentialScriptTokenMode}, 
		            {"DynamicCredentialScriptEnvironmentPrefix", _DynamicCredentialScriptEnvironmentPrefix}, 
		            {"DynamicCredentialScriptTokens", _DynamicCredentialScriptTokens}, 
		            {"ScriptInterpreter", _ScriptInterpreter}, 
		            {"ScriptContent", _ScriptContent}, 
		            {"DynamicCredentialScriptInterpreter", _DynamicCredentialScriptInterpreter}, 
		            {"DynamicCredentialScriptContent", _DynamicCredentialScriptContent}
                };
        
        /// <summary>
        /// Cache of the merged table, null until the first instance is initialised. Being static,
        /// it is built once per process and reused by every later instance.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

	    /// <summary>
	    /// Deliberately empty: this type adds no password properties, so the merged password table
	    /// has the same entries as the base one.
	    /// </summary>
	    private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>();
		protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;
		
		#endregion

		/// <summary>
		/// Runs the base constructor with the store, then registers the merged property tables for
		/// this instance.
		/// </summary>
		public RoyalDynamicFolder(RoyalStore royalStore) : base(royalStore) {
			InitializeProperties();
		}

		#region Overrides
		
		/// <summary>
		/// All three name overrides return the constants above. The full and short names are the
		/// same text.
		/// </summary>
		public override String ObjectType => ObjectTypeName;
		
		public override String ObjectTypeFull => ObjectTypeFullName;
		
		public override String ObjectTypeShort => ObjectTypeShortName;
		
		/// <summary>
		/// Extends the parent's path by one segment. For example, a base value B becomes B +
		/// "/RoyalDynamicFolder".
		/// </summary>
		public override String ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + ObjectTypeName;
		
		#endregion

		#region Helpers

		/// <summary>
		/// True only when the owning document's save option is AlwaysOverwriteFileOnSave. It does
		/// not read PersistContents, so a caller that needs both must check both.
		/// </summary>
		public bool PersistContentsAllowed {
			get {
				return Document.SaveOption == RoyalSaveOption.AlwaysOverwriteFileOnSave;
			}
		}
		
		/// <summary>
		/// Gathers the children, including those in the trash because of IncludeTrashcan, and
		/// deletes each through the store one at a time. With no children, nothing happens.
		/// </summary>
		public void ClearDynamicFolder() {
			var children = GetChildren(false, ObjectScopes.IncludeTrashcan);

			foreach (var child in children) {
				Store.DeleteRoyalObject(child, false);
			}
		}

		#endregion
		
		#region Properties

		#region No Categories

		/// <summary>
		/// The typed accessors below are thin wrappers. Each getter returns the stored value or the
		/// descriptor's default, and each setter stores through the matching static descriptor.
		/// </summary>
		public bool AutoReloadContents {
			get => GetPropertyValue(_AutoReloadContents);
			set => SetPropertyValue(_AutoReloadContents, value);
		}

		public bool PersistContents {
			get => GetPropertyValue(_PersistContents);
			set => SetPropertyValue(_PersistContents, value);
		}

		public int DynamicFolderScriptTokenMode {
			get => GetPropertyValue(_DynamicFolderScriptTokenMode);
			set => SetPropertyValue(_DynamicFolderScriptTokenMode, value);
		}

		public string DynamicFolderScriptEnvironmentPrefix {
			get => GetPropertyValue(_DynamicFolderScriptEnvironmentPrefix);
			set => SetPropertyValue(_DynamicFolderScriptEnvironmentPrefix, value);
		}

		/// <summary>
		/// Returns the stored array itself, or the shared empty default. Replacing the list means
		/// assigning a new array through the setter.
		/// </summary>
		public string[] DynamicFolderScriptTokens {
			get => GetPropertyValue(_DynamicFolderScriptTokens);
			set => SetPropertyValue(_DynamicFolderScriptTokens, value);
		}
		
		public int DynamicCredentialScriptTokenMode {
			get => GetPropertyValue(_DynamicCredentialScriptTokenMode);
			set => SetPropertyValue(_DynamicCredentialScriptTokenMode, value);
		}

		public string DynamicCredentialScriptEnvironmentPrefix {
			get => GetPropertyValue(_DynamicCredentialScriptEnvironmentPrefix);
			set => SetPropertyValue(_DynamicCredentialScriptEnvironmentPrefix, value);
		}

		public string[] DynamicCredentialScriptTokens {
			get => GetPropertyValue(_DynamicCredentialScriptTokens);
			set => SetPropertyValue(_DynamicCredentialScriptTokens, value);
		}

		#endregion

		#region Scripts

		public string ScriptInterpreter {
			get => GetPropertyValue(_ScriptInterpreter);
			set => SetPropertyValue(_ScriptInterpreter, value);
		}
		
		/// <summary>
		/// A plain auto-property that is not in LocalProperties. It goes through no property table,
		/// starts false, and is set and cleared only by callers.
		/// </summary>
		public bool IsLoading { set; get; }

		public string ScriptContent {
			get => GetPropertyValue(_ScriptContent);
			set => SetPropertyValue(_ScriptContent, value);
		}
		
		public string DynamicCredentialScriptInterpreter {
			get => GetPropertyValue(_DynamicCredentialScriptInterpreter);
			set => SetPropertyValue(_DynamicCredentialScriptInterpreter, value);
		}

		public string DynamicCredentialScriptContent {
			get => GetPropertyValue(_DynamicCredentialScriptContent);
			set => SetPropertyValue(_DynamicCredentialScriptContent, value);
		}

		#endregion
		
		#endregion

		#region Initialize Properties
		
		/// <summary>
		/// The base step runs first so RoyalFolder's own tables exist before this type overrides
		/// what the instance points at.
		/// </summary>
		protected override void InitializeProperties() {
			
            base.InitializeProperties();
	        
            if (AllProperties == null)
            {
                // Copies the RoyalFolder table so the parent's static dictionary is left
                // untouched. The merged count is the base count plus 12, less any keys the two
                // share.
                Dictionary<string, RoyalPropertyBase> newProps = new Dictionary<string, RoyalPropertyBase>(RoyalFolder.AllProperties);
                // The indexer is used instead of Add, so a duplicate key overwrites the inherited
                // entry rather than throwing.
                foreach (var props in LocalProperties.ToList()) { newProps[props.Key] = props.Value; }
                // The field is assigned only after the merge finishes, so later instances never
                // see a partly filled table.
                AllProperties = newProps;
            }

            // Every instance gets the same dictionary reference, so changing it affects all
            // dynamic folders.
            RegisteredProperties = AllProperties;
            
            if (PasswordProperties == null)
            {
                // Same lazy build for password properties. With no local entries, the result is a
                // copy of RoyalFolder's table.
                var newPasswordProps = new Dictionary<string, RoyalPasswordProperty>(RoyalFolder.PasswordProperties);
                foreach (var newPasswordProp in LocalPasswordProperties.ToList()) { newPasswordProps[newPasswordProp.Key] = newPasswordProp.Value; }
                PasswordProperties = newPasswordProps;
            }
            
            // As with RegisteredProperties, all instances share this one dictionary.
            RegisteredPasswordProperties = PasswordProperties;
		}
		
		#endregion
    }
}
