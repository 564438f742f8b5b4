using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TaltaBex;

namespace TaltaBex.Utils
{
	public class RoyalReplacementTokenTreeBuilder : IReplacementTokenTreeBuilder
	{
		private readonly IReplacementTokenFactory m_factory;
		private readonly IReplacementTokenLocalizer m_localizer;
		private readonly IReplacementTokenImageAccessor m_imageAccessor;

		/// <summary>
		/// Initializes a new instance of the <see cref="RoyalReplacementTokenTreeBuilder"/> class.
		/// </summary>
		/// <param name="tokenFactory">The token factory to be used.</param>
		/// <param name="localizer">The localizer to be used.</param>
		/// <param name="imageAccessor">The image accessor to be used for assigning images to tokens.</param>
		/// <exception cref="System.ArgumentNullException">tokenFactory, localizer or imageAccessor is null</exception>
		public RoyalReplacementTokenTreeBuilder(IReplacementTokenFactory tokenFactory, IReplacementTokenLocalizer localizer, IReplacementTokenImageAccessor imageAccessor)
		{
			// All three dependencies are required. Each is rejected with ArgumentNullException
			// when it is null.
			m_factory = tokenFactory ?? throw new ArgumentNullException(nameof(tokenFactory));
			m_localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
			m_imageAccessor = imageAccessor ?? throw new ArgumentNullException(nameof(imageAccessor));
		}

		#region Public Methods

		/// <summary>
		/// Gets the basic replacement tokens (we have to define a separate group of tokens - usually for Variables and Constants - that don't contain any placeholders or tokens
		/// like object settings - because of that constants and variables can't reference any (other) tokens of the group which are defined in GetReplacementTokens() </summary>
		/// <param name="store">The store.</param>
		/// <returns>A list of tokens or an empty list if no tokens are available.</returns>
		public IEnumerable<IReplacementToken> GetBasicReplacementTokens(RoyalStore store)
		{
			List<IReplacementToken> tokenList = new List<IReplacementToken>
			{
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.URI), "URI"),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.DisplayName), "Name"),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Description), "Description"),
				m_factory.CreateSeparatorToken()
			};

			// Basic tokens use only the custom property and custom field entries plus a reduced
			// special section without document paths. Per the summary, this group is meant for
			// variables and constants, which must not reference other tokens.
			tokenList.AddRange(GetCommonReplacementTokensForCustomPropertyAndCustomFieldsSections(store, string.Empty));

			tokenList.AddRange(new IReplacementToken[]
			{
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.SpecialTokens),
					new []
					{
						m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Clipboard), "$Clipboard$"),
						m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.MfaCode), "$MfaCode$"),
						m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.DateAndTime), "$DateTime.yyyy-MM-dd$ $DateTime.HH:mm:ss$"),
					}),
				m_factory.CreateSeparatorToken()
			});

			return tokenList;
		}

		/// <summary>
		/// Gets the replacement tokens (for the group which contains all the placeholders - like Credentials, Connections - used for all kind of RoyalObjects).
		/// </summary>
		/// <param name="store">The store.</param>
		/// <returns>A list of tokens or an empty list if no tokens are available.</returns>
		public IEnumerable<IReplacementToken> GetReplacementTokens(RoyalStore store)
		{
			// A null filter means connections of every type are included.
			return GetReplacementTokens(store, null);
		}

		/// <summary>   
		/// This implementation will include the CustomProperties of all Connections of the settings folder.
		/// Variables and Connections will always be included.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="allowedConnectionObjectTypeNames">If null, all connections will be included, otherwise all connections with an object type name that exists in that parameter (see RoyalBase).</param>
		/// <returns>A list of tokens or an empty list if no tokens are available.</returns>
		public IEnumerable<IReplacementToken> GetReplacementTokens(RoyalStore store, IEnumerable<string> allowedConnectionObjectTypeNames)
		{
			List<IReplacementToken> replacementTokens = new List<IReplacementToken>
			{
				
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.URI), "URI"),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.DisplayName), "Name"),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Description), "Description"),
				m_factory.CreateSeparatorToken()
			};

			// Section order in the menu is the basic object fields, then credentials, custom
			// fields, the special section, and finally the connections from the settings folder.
			replacementTokens.AddRange(GetCommonReplacementTokens(store));

			// Connections (for settings folder)
			replacementTokens.AddRange(GetCommonReplacementTokensForConnectionsSection(store, string.Empty, allowedConnectionObjectTypeNames));

			return replacementTokens;
		}

		/// <param name="store">The store.</param>
		/// <param name="isDynamicCredential">if set to <c>true</c> [is dynamic credential].</param>
		/// <returns>A list of tokens or an empty list if no tokens are available.</returns>
		public IEnumerable<IReplacementToken> GetReplacementTokensForDynamicFolder(RoyalStore store, bool isDynamicCredential)
		{
			return GetReplacementTokensForDynamicFolder(store, isDynamicCredential, null);
		}

		/// <summary>   
		/// This implementation will include the CustomProperties of all Connections of the settings folder.
		/// Variables and Connections will always be included.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <returns>A list of tokens or an empty list if no tokens are available.</returns>
		public IEnumerable<IReplacementToken> GetReplacementTokensForKeySequenceTask(RoyalStore store)
		{
			// A null filter means connections of every type are included.
			return GetReplacementTokensForKeySequenceTask(store, null);
		}

		/// <summary> 
		/// This implementation will include the CustomProperties (without tokens and constants of the Connection's store) of all Connections of the settings folder (that would lead to loops). 
		/// Variables, Constants and Connections will always be included.
		/// </summary> 
		/// <param name="store">The store to be used.</param>
		/// <param name="allowedConnectionObjectTypeNames">If null, all connections will be included, otherwise all connections with an object type name that exists in that parameter (see RoyalBase).</param>
		/// <returns>A list of tokens or an empty list if no tokens are available.</returns>
		public IEnumerable<IReplacementToken> GetReplacementTokensForKeySequenceTask(RoyalStore store, IEnumerable<string> allowedConnectionObjectTypeNames)
		{
			List<IReplacementToken> tokenList = new List<IReplacementToken>();
			var platform = store.Platform;

			// The factory decides the prefix and suffix that wrap every key-sequence token. The
			// same pair is passed to every keyboard token, so they all render with matching
			// delimiters.
			var replacementPrefixEnabled = m_factory.KeyboardKeyTokenPrefix;
			var replacementSuffixEnabled = m_factory.KeyboardKeyTokenSuffix;

			// Delay
			tokenList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Delay), "WAIT:5000", null,
				replacementPrefixEnabled, replacementSuffixEnabled));

			// Tab
			tokenList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyTab),
				"TAB",
				null, replacementPrefixEnabled, replacementSuffixEnabled));

			// Return/Enter
			tokenList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyReturn),
				"ENTER", 
				null, replacementPrefixEnabled, replacementSuffixEnabled));

			var specialKeyList = new List<IReplacementToken>();

			// Space
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeySpace),
				"SPACE", 
				null, replacementPrefixEnabled, replacementSuffixEnabled));

			// Backspace
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyBackspace),
				"BACKSPACE",
				null, replacementPrefixEnabled, replacementSuffixEnabled));

			// Break
			if (platform == Platforms.Windows)
			{
				specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyBreak),
					"BREAK",
					null, replacementPrefixEnabled, replacementSuffixEnabled));
			}

			// Delete
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyDelete),
				"DEL",
				null, replacementPrefixEnabled, replacementSuffixEnabled));

			// Esc
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyEscape),
			"ESC",
				null, replacementPrefixEnabled, replacementSuffixEnabled));

			// Cursor
			specialKeyList.Add(m_factory.CreateSeparatorToken());
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyCursorUp),
			"UP",
				null, replacementPrefixEnabled, replacementSuffixEnabled));
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyCursorDown),
			"DOWN",
				null, replacementPrefixEnabled, replacementSuffixEnabled));
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyCursorLeft),
			"LEFT",
				null, replacementPrefixEnabled, replacementSuffixEnabled));
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyCursorRight),
			"RIGHT",
				null, replacementPrefixEnabled, replacementSuffixEnabled));

			// End, Home, PageUp, PageDown
			specialKeyList.Add(m_factory.CreateSeparatorToken());
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyEnd),
			"END",
				null, replacementPrefixEnabled, replacementSuffixEnabled));
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyHome),
			"HOME",
				null, replacementPrefixEnabled, replacementSuffixEnabled));
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyPageUp),
			"PAGEUP",
				null, replacementPrefixEnabled, replacementSuffixEnabled));
			specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyPageDown),
			"PAGEDOWN",
				null, replacementPrefixEnabled, replacementSuffixEnabled));

			// Insert, Pause, Print, Scroll
			if (platform == Platforms.Windows)
			{
				specialKeyList.Add(m_factory.CreateSeparatorToken());
				specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyInsert),
					"INSERT",
					null, replacementPrefixEnabled, replacementSuffixEnabled));
				specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyPause),
					"PAUSE",
					null, replacementPrefixEnabled, replacementSuffixEnabled));
				specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyPrint),
					"PRINT",
					null, replacementPrefixEnabled, replacementSuffixEnabled));
				specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyScroll),
					"SCROLL",
					null, replacementPrefixEnabled, replacementSuffixEnabled));
			}


			// Windows
			if (platform == Platforms.Windows)
			{
				specialKeyList.Add(m_factory.CreateSeparatorToken());
				specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyLeftWindows),
					"LWIN",
					 null, replacementPrefixEnabled, replacementSuffixEnabled));
				specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyRightWindows),
				"RWIN",
					 null, replacementPrefixEnabled, replacementSuffixEnabled));
			}
			// OS X
			else if (platform == Platforms.OSX)
			{
				specialKeyList.Add(m_factory.CreateSeparatorToken());
				specialKeyList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.CommandKey),
					"CMD",
					 null, replacementPrefixEnabled, replacementSuffixEnabled));
			}

			// Function keys
			int keyCount = (platform == Platforms.OSX) ? 19 : 12;
			specialKeyList.Add(m_factory.CreateSeparatorToken());
			for (int i = 1; i <= keyCount; ++i)
			{
				specialKeyList.Add(m_factory.CreateToken(
					"F" + i.ToString(),
					"F" + i.ToString(),
					null, replacementPrefixEnabled, replacementSuffixEnabled));
			}

			var specialKeyToken = m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.SpecialKeys), specialKeyList);

			tokenList.Add(specialKeyToken);

			var modifierTokens = new List<IReplacementToken>
			{
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.HoldShift), "HOLD:SHIFT", null,
					replacementPrefixEnabled, replacementSuffixEnabled),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.ReleaseShift), "RELEASE:SHIFT", null,
					replacementPrefixEnabled, replacementSuffixEnabled),
				m_factory.CreateSeparatorToken(),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.HoldControl), "HOLD:CTRL", null, replacementPrefixEnabled,
					replacementSuffixEnabled),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.ReleaseControl), "RELEASE:CTRL", null, replacementPrefixEnabled,
					replacementSuffixEnabled),
				m_factory.CreateSeparatorToken(),
				m_factory.CreateToken(m_localizer.Localize(platform == Platforms.OSX ? UnlocalizedStrings.HoldOptionAlt : UnlocalizedStrings.HoldAlt), "HOLD:ALT",
					null, replacementPrefixEnabled, replacementSuffixEnabled),
				m_factory.CreateToken(m_localizer.Localize(platform == Platforms.OSX ? UnlocalizedStrings.ReleaseOptionAlt : UnlocalizedStrings.ReleaseAlt), "RELEASE:ALT", null,
					replacementPrefixEnabled, replacementSuffixEnabled),
				m_factory.CreateSeparatorToken(),
				m_factory.CreateToken(m_localizer.Localize(platform == Platforms.OSX ? UnlocalizedStrings.HoldCommand : UnlocalizedStrings.HoldWin), platform == Platforms.OSX ?
					"HOLD:CMD" : "HOLD:WIN", null, replacementPrefixEnabled, replacementSuffixEnabled),
				m_factory.CreateToken(m_localizer.Localize(platform == Platforms.OSX ? UnlocalizedStrings.ReleaseCommand : UnlocalizedStrings.ReleaseWin),
					platform == Platforms.OSX ? "RELEASE:CMD" : "RELEASE:WIN", null, replacementPrefixEnabled, replacementSuffixEnabled)

			};

			if (platform == Platforms.Windows)
			{
				// On Windows the uppercase and lowercase modifiers works with NumLock and CapsLock where on OSX they don't
				modifierTokens.Add(m_factory.CreateSeparatorToken());
				modifierTokens.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.StartUppercase),
					"START:UCASE",
					null, replacementPrefixEnabled, replacementSuffixEnabled));
				modifierTokens.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.EndUppercase),
					"END:UCASE",
					null, replacementPrefixEnabled, replacementSuffixEnabled));
				modifierTokens.Add(m_factory.CreateSeparatorToken());
				modifierTokens.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.StartLowercase),
					"START:LCASE",
					null, replacementPrefixEnabled, replacementSuffixEnabled));
				modifierTokens.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.EndLowercase),
					"END:LCASE",
					null, replacementPrefixEnabled, replacementSuffixEnabled));
			}

			var modifierToken = m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.ModifierKeys), modifierTokens);

			tokenList.Add(modifierToken);

			// The keyboard part of the menu ends with a separator before the shared credential,
			// custom field and special sections.
			tokenList.Add(m_factory.CreateSeparatorToken());

			tokenList.AddRange(GetCommonReplacementTokens(store));

			// Connections (for Group of store)
			tokenList.AddRange(GetCommonReplacementTokensForConnectionsSection(store, string.Empty, allowedConnectionObjectTypeNames));

			return tokenList;
		}

		/// <summary>
		/// Gets only the replacement tokens for the Credentials group used for autofill.
		/// </summary>
		/// <param name="credential">The Credential.</param>
		/// <returns>
		/// A list of tokens or an empty list if no tokens are available.
		/// </returns>
		public IEnumerable<IReplacementToken> GetReplacementTokensForCredentialAutoFill(RoyalCredential credential)
		{
			
			// The credential must be non-null and must have a store, because custom fields are
			// read from the store's options.
			RoyalStore store = credential.Store;
			List<IReplacementToken> tokenList = new List<IReplacementToken>
			{
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Username), "this.UserName", UserImage),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Password), "this.Password", PasswordImage),
				m_factory.CreateSeparatorToken()
			};

			// The "this." prefix makes every placeholder in this menu refer to the credential
			// being filled, for example "this.CustomProperty.AlphanumericTitleWithoutSpaces".
			tokenList.AddRange(GetCommonReplacementTokensForCustomPropertyAndCustomFieldsSections(store, "this."));

			tokenList.AddRange(GetCommonReplacementTokensForSpecialSection());

			// The same prefix is used for the credential's own properties, giving entries such as
			// "this.UserName" under the object-type node.
			var tokensOfCredential = GetReplacementTokensForRoyalObject(credential, "this.");

			string credentialTokenTitle = m_localizer.Localize(credential.ObjectTypeShort);
			IReplacementTokenImage credentialTokenImage = null;
			// As with connections, a failed image lookup leaves the credential node without an
			// image instead of failing the autofill menu.
			try
			{
				credentialTokenImage = m_imageAccessor.GetImageForRoyalObjectType(credential.GetType());
			}
			catch
			{
			}

			var replacementToken = m_factory.CreateToken(credentialTokenTitle,
				credentialTokenImage,
				tokensOfCredential);

			tokenList.Add(replacementToken);

			return tokenList;
		}

		#endregion

		#region Private Methods
		
		/// <summary>
		/// Image for DallaRex
		/// </summary>
		private IReplacementTokenImage DocumentImage
		{
			get
			{
				// The image is fetched from the accessor on each read and is not cached.
				return m_imageAccessor.GetImageForRoyalObjectType(typeof(DallaRex));
			}
		}

		/// <summary>
		/// Gets the user image
		/// </summary>
		private IReplacementTokenImage UserImage
		{
			get
			{
				return m_imageAccessor.UserImage;
			}
		}

		/// <summary>
		/// Gets the password image.
		/// </summary>
		private IReplacementTokenImage PasswordImage
		{
			get
			{
				return m_imageAccessor.PasswordImage;
			}
		}

		/// <summary>
		/// Gets the common place holders which are used for all "Open custom command tile" handlings.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <returns>A list of tokens or an empty list if no tokens are available.</returns>
		private IEnumerable<IReplacementToken> GetCommonReplacementTokens(RoyalStore store)
		{
			List<IReplacementToken> tokenList = new List<IReplacementToken>();

			// Credentials

			tokenList.AddRange(GetCommonReplacementTokensForCredentialsSection());

			// Custom Property and Custom Fields

			tokenList.AddRange(GetCommonReplacementTokensForCustomPropertyAndCustomFieldsSections(store, string.Empty));

			tokenList.AddRange(GetCommonReplacementTokensForSpecialSection());

			return tokenList;
		}

		/// <summary>
		/// Gets the common tokens for the Credentials section.
		/// </summary>
		/// <returns></returns>
		private IEnumerable<IReplacementToken> GetCommonReplacementTokensForCredentialsSection()
		{
			// These "Effective" placeholders are shared by every menu that includes the
			// credentials section. The section always ends with a separator.
			var tokenList = new IReplacementToken[]
			{
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Username), "EffectiveUsername", UserImage),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Password), "EffectivePassword", PasswordImage),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Userdomain), "EffectiveUserdomain"),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.UsernameWithoutDomain), "EffectiveUsernameWithoutDomain"),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.KeyFile), "EffectiveKeyFile"),
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Passphrase), "EffectivePassphrase"),
				m_factory.CreateSeparatorToken()
			};
			return tokenList;
		}

		/// <summary>
		/// Gets the common tokens for the CustomProperty and CustomFields section.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="tokenPrefix">The prefix for the tokens.</param>
		/// <returns></returns>
		private IEnumerable<IReplacementToken> GetCommonReplacementTokensForCustomPropertyAndCustomFieldsSections(RoyalStore store, string tokenPrefix)
		{
			// A null prefix is treated as empty so that string concatenation yields unprefixed
			// names.
			if (tokenPrefix == null)
				tokenPrefix = string.Empty;

			// The returned order is fixed: the custom property entry, then the custom fields
			// submenu, then a separator.
			var tokenList = new IReplacementToken[]
			{
				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.CustomProperty), tokenPrefix + "CustomProperty.AlphanumericTitleWithoutSpaces"),
				GetReplacementTokensForCustomFields(store.Options, tokenPrefix), 
				m_factory.CreateSeparatorToken()
			};

			return tokenList;
		}

		/// <summary>
		/// Gets the common tokens for the special section.
		/// </summary>
		/// <returns></returns>
		private IEnumerable<IReplacementToken> GetCommonReplacementTokensForSpecialSection()
		{
			var tokenList = new IReplacementToken[]
			{

				m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.SpecialTokens),
					new IReplacementToken[]
					{
						m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Clipboard), "$Clipboard$"),
						m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.MfaCode), "$MfaCode$"),
						m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.DateAndTime), "$DateTime.yyyy-MM-dd$ $DateTime.HH:mm:ss$"),
						m_factory.CreateSeparatorToken(),
						m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.DocumentFolderPath), "DocumentFolderPath"),
						m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.DocumentFilePath), "DocumentFilePath", DocumentImage),
					}),
				m_factory.CreateSeparatorToken()
			};
			return tokenList;
		}

		/// <summary>
		/// Gets the common tokens for the Connections section.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="tokenPrefix">The prefix for the tokens.</param>
		/// <param name="allowedConnectionObjectTypeNames">Allowed object types for the connection types or null if all types are allowed.</param>
		/// <returns></returns>
		private IEnumerable<IReplacementToken> GetCommonReplacementTokensForConnectionsSection(RoyalStore store, string tokenPrefix, IEnumerable<string> allowedConnectionObjectTypeNames)
		{
			var tokenList = new List<IReplacementToken>();

			var settingsFolder = store.DefaultSettingsFolder;
			
			// A store without a default settings folder contributes no connection tokens, and an
			// empty list is returned.
			if (settingsFolder != null)
			{
				// Children from the whole settings folder subtree are taken, as the argument true
				// requests, while trashcan items are excluded. Non-connection children are skipped
				// below.
				var children = settingsFolder.GetChildren(true, ObjectScopes.ExcludeTrashcan);

				foreach (RoyalBase child in children)
				{
					RoyalConnection rc = child as RoyalConnection;
					if (rc != null)
					{
						// A null filter admits every connection type. Otherwise the connection's
						// ObjectType must be in the given list exactly, using the default string
						// comparison of Contains.
						if (allowedConnectionObjectTypeNames == null || allowedConnectionObjectTypeNames.Contains(child.ObjectType))
						{
							IReplacementToken token = GetReplacementTokensForRoyalConnection(rc, tokenPrefix);
							tokenList.Add(token);							
						}
					}
				}
			}

			return tokenList;
		}

		/// <summary>
		/// Gets the connection tokens.
		/// </summary>
		/// <param name="isDynamicCredential">if set to <c>true</c> [is dynamic credential].</param>
		/// <param name="allowedConnectionObjectTypeNames">A list of passed object type names which can be added.</param>
		/// <param name="store">The store.</param>
		/// <returns></returns>
		private IEnumerable<IReplacementToken> GetReplacementTokensForDynamicFolder(RoyalStore store, bool isDynamicCredential, IEnumerable<string> allowedConnectionObjectTypeNames)
		{
			List<IReplacementToken> tokenList = new List<IReplacementToken>();

			// The dynamic credential ID is placed first and followed by its own separator, and
			// only when a credential is being edited.
			if (isDynamicCredential)
			{
				tokenList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.DynamicCredentialID), "DynamicCredential.EffectiveID"));
				tokenList.Add(m_factory.CreateSeparatorToken());
			}

			tokenList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.DisplayName), "Name"));
			tokenList.Add(m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.Description), "Description"));
			tokenList.Add(m_factory.CreateSeparatorToken());

			// Custom Property and Custom Fields

			tokenList.AddRange(GetCommonReplacementTokens(store));

			// Connection tokens

			if (isDynamicCredential)
			{
				// Connection tokens appear only for dynamic credentials. They carry the "Target."
				// prefix, so each placeholder refers to the target connection and not to the
				// dynamic folder itself.
				tokenList.AddRange(GetCommonReplacementTokensForConnectionsSection(store, "Target.", allowedConnectionObjectTypeNames));
			}

			return tokenList;
		}

		/// <summary>
		/// Gets the replacement tokens for a royal object.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <param name="tokenPrefix">The prefix for the tokens.</param>
		/// <returns></returns>
		private IEnumerable<IReplacementToken> GetReplacementTokensForRoyalObject(RoyalBase obj, string tokenPrefix)
		{
			if (tokenPrefix == null)
				tokenPrefix = string.Empty;

			var tokenList = new List<IReplacementToken>();

			// Common settings visible regardless of category
			foreach (PropertyInfo pi in obj.GetAllPropertyNames(string.Empty, true))
			{
				// Custom fields and custom properties are left out here because they get their own
				// sections through the custom field and custom property builders. Listing them
				// here too would duplicate those entries under every object.
				if (!pi.Name.StartsWith("CustomField", StringComparison.InvariantCulture) && !pi.Name.StartsWith("CustomProperties", StringComparison.InvariantCulture))
				{
					string propertyFriendlyName = pi.FriendlyName;
					var token = m_factory.CreateToken(m_localizer.Localize(propertyFriendlyName),
						tokenPrefix + pi.Name);

					tokenList.Add(token);
				}
			}

			// Common settings visible grouped by categories
			var categoryTokens = new List<IReplacementToken>();

			foreach (string cat in obj.GetAllCategories())
			{
				var tokensInCategory = new List<IReplacementToken>();

				foreach (PropertyInfo pi in obj.GetAllPropertyNames(cat, false))
				{
					// Common fields were already listed at the top level in the first loop, so
					// they are skipped inside categories to avoid showing them twice.
					if (!pi.IsCommonField)
					{
						var token = m_factory.CreateToken(m_localizer.Localize(pi.FriendlyName),
							tokenPrefix + pi.Name);

						tokensInCategory.Add(token);
					}
				}

				var categoryToken = m_factory.CreateToken(m_localizer.Localize(cat), tokensInCategory);

				// The category token is always created but only added when it has children, so no
				// empty submenu appears under "More".
				if (tokensInCategory.Count > 0)
				{
					categoryTokens.Add(categoryToken);
				}
			}


			var moreToken = m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.More), categoryTokens);

			// The separator and the "More" node are always added, even when no category produced
			// tokens, in which case "More" has no children.
			tokenList.Add(m_factory.CreateSeparatorToken());
			tokenList.Add(moreToken);

			return tokenList;
		}

		/// <summary>
		/// Gets the replacement tokens for a royal connection.
		/// </summary>
		/// <param name="connection">The connection.</param>
		/// <param name="tokenPrefix">The prefix for the tokens.</param>
		/// <returns></returns>
		private IReplacementToken GetReplacementTokensForRoyalConnection(RoyalConnection connection, string tokenPrefix)
		{
			if (tokenPrefix == null)
				tokenPrefix = string.Empty;


			string rootTokenTitle = m_localizer.Localize(connection.ObjectTypeShort);
			IReplacementTokenImage rootTokenImage = null;
			// An image lookup that fails for this connection type is swallowed, and the menu node
			// is built without an image instead of aborting the whole tree.
			try
			{
				rootTokenImage = m_imageAccessor.GetImageForRoyalObjectType(connection.GetType());
			}
			catch
			{
			}

			IEnumerable<IReplacementToken> subTokenList = GetReplacementTokensForRoyalObject(connection, tokenPrefix);
			var rootToken = m_factory.CreateToken(rootTokenTitle, rootTokenImage, subTokenList);

			return rootToken;
		}

		/// <summary>
		/// Gets the replacement tokens for custom fields.
		/// </summary>
		/// <param name="appDoc">The application document.</param>
		/// <param name="tokenPrefix">The prefix for the tokens.</param>
		/// <returns></returns>
		private IReplacementToken GetReplacementTokensForCustomFields(RoyalApplicationSetting appDoc, string tokenPrefix)
		{
			List<IReplacementToken> tokenList = new List<IReplacementToken>();
			// Get placeholders for custom fields
			foreach (PropertyInfo pi in appDoc.GetAllPropertyNames(string.Empty, true))
			{
				string customFieldPropertyName = pi.Name;

				// Only properties whose names start with "CustomField" become entries, and
				// "CustomFieldName..." properties match this test as well.
				if (customFieldPropertyName.StartsWith("CustomField", StringComparison.InvariantCulture))
				{
					string friendlyName = pi.FriendlyName;
					// Replace acts on every occurrence. This relies on a custom field property
					// name containing "CustomField" only once, as its prefix.
					var friendlyNamePropertyName = customFieldPropertyName.Replace("CustomField", "CustomFieldName");

					// The value of the matching name property is preferred. For example,
					// "CustomField3" is looked up as "CustomFieldName3", and a non-empty value
					// there becomes the menu title.
					if (appDoc.GetPropertyValueByName(friendlyNamePropertyName).Length > 0)
					{
						friendlyName = appDoc.GetPropertyValueByName(friendlyNamePropertyName);
					}
					else
					{
						// When the custom field has no configured name, the default friendly
						// name's "Custom Field" part is replaced by the localized text while
						// keeping the suffix, so "Custom Field 3" becomes the localized word
						// followed by " 3". A friendly name that ends right at "Custom Field" is
						// left unchanged.
						int poss = friendlyName.IndexOf("Custom Field", StringComparison.InvariantCulture);
						int posend = poss + "Custom Field".Length;

						if (poss >= 0
						    && friendlyName.Length > posend)
						{
							string suffix = friendlyName.Substring(posend);
							friendlyName = string.Format("{0}{1}", m_localizer.Localize(UnlocalizedStrings.CustomField), suffix);
						}
					}

					var token = m_factory.CreateToken(m_localizer.Localize(friendlyName), tokenPrefix + pi.Name);

					tokenList.Add(token);
				}
			}

			var customFieldsToken = m_factory.CreateToken(m_localizer.Localize(UnlocalizedStrings.CustomFields), tokenList);

			return customFieldsToken;
		}
		#endregion

		/// <summary>
		/// Unlocalized strings are defined below. This is a helper for generating translation files.
		/// </summary>
		private static class UnlocalizedStrings
		{
			internal const string URI = "URI (Host or URL)";
			internal const string DisplayName = "Name (Display Name)";
			internal const string Description = "Description";

			internal const string CustomProperty = "Custom Property";
			internal const string SpecialTokens = "Special Tokens";
			internal const string Clipboard = "Clipboard";
			internal const string MfaCode = "MFA Code";
			internal const string DateAndTime = "Date and Time";
			internal const string DocumentFolderPath = "Document Folder Path";
			internal const string DocumentFilePath = "Document File Path";

			internal const string More = "More";
			internal const string CustomField = "Custom Field";
			internal const string CustomFields = "Custom Fields";

			internal const string Username = "Username";
			internal const string Password = "Password";
			internal const string Userdomain = "Userdomain";
			internal const string UsernameWithoutDomain = "Username without domain";
			internal const string KeyFile = "Key File";
			internal const string Passphrase = "Passphrase";

			internal const string Delay = "Delay in ms";
			internal const string CommandKey = "Command Key";
			internal const string SpecialKeys = "Special Keys";
			internal const string ModifierKeys = "Modifier Keys";

			internal const string KeyTab = "Key_Tab";
			internal const string KeyReturn = "Key_Return";
			internal const string KeySpace = "Key_Space";
			internal const string KeyBackspace = "Key_Backspace";
			internal const string KeyBreak = "Key_Break";
			internal const string KeyDelete = "Key_Delete";
			internal const string KeyEscape = "Key_Esc";
			internal const string KeyCursorUp = "Key_Cursor Up";
			internal const string KeyCursorDown = "Key_Cursor Down";
			internal const string KeyCursorLeft = "Key_Cursor Left";
			internal const string KeyCursorRight = "Key_Cursor Right";
			internal const string KeyEnd = "Key_End";
			internal const string KeyHome = "Key_Home";
			internal const string KeyPageUp = "Key_Page Up";
			internal const string KeyPageDown = "Key_Page Down";
			internal const string KeyInsert = "Key_Insert";
			internal const string KeyPause = "Key_Pause";
			internal const string KeyPrint = "Key_Print";
			internal const string KeyScroll = "Key_Scroll";
			internal const string KeyLeftWindows = "Key_Left Windows Key";
			internal const string KeyRightWindows = "Key_Right Windows Key";
			internal const string HoldShift = "Hold Shift";
			internal const string ReleaseShift = "Release Shift";
			internal const string HoldControl = "Hold Control";
			internal const string ReleaseControl = "Release Control";
			internal const string HoldOptionAlt = "Hold Option/Alt";
			internal const string ReleaseOptionAlt = "Release Option/Alt";
			internal const string HoldAlt = "Hold Alt";
			internal const string ReleaseAlt = "Release Alt";
			internal const string HoldCommand = "Hold Command";
			internal const string ReleaseCommand = "Release Command";
			internal const string HoldWin = "Hold Win";
			internal const string ReleaseWin = "Release Win";
			internal const string StartUppercase = "Start Uppercase";
			internal const string EndUppercase = "End Uppercase";
			internal const string StartLowercase = "Start Lowercase";
			internal const string EndLowercase = "End Lowercase";
			internal const string DynamicCredentialID = "Dynamic Credential ID";
		}
	}

}
