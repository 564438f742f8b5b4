/*
 * Expands $Name$ tokens in a string from a prepared list of name/value pairs, and finds the tokens
 * that a string contains. Callers first scan the text with GetTokensClassic and build
 * TokenInfoType values, with GetUnregisteredTokenInfo supplying the built-in Effective… and
 * document path names. They assign these values to ReplacementValues and then call Resolve.
 * Resolve raises BeforeResolveToken for each value, where a handler may cancel it, and raises
 * AfterResolveToken after each replacement. A doubled token character escapes a literal one in
 * both the scanner and Resolve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TaltaBex.Utils
{
    public class TokenResolver
    {
        /// <summary>
        /// These prefixes are stripped by TokenExtensions.ResolveTokens before it resolves the
        /// remainder against another object, so "$this.Name$" becomes "$Name$".
        /// </summary>
        public const string TOKEN_THIS = "this.";
        public const string TOKEN_DYNAMICCREDENTIAL = "DynamicCredential.";
        public const string TOKEN_TARGET = "Target.";
        public const char TOKEN_CHARACTER = '$';
        /// <summary>
        /// Marker text that holds each doubled token character during Resolve, so "$$" can never
        /// join a token; it is turned back into one single token character at the end.
        /// </summary>
        public const string ESCAPE_STRING = "<-pre-returnstring-escaping-special-algorythm-by-quillon>tits</-pre-returnstring-escaping-special-algorythm-by-quillon>";
        private const string POLICY_DO_NOT_ALLOW_REVEAL_PASSWORDS = "DoNotAllowRevealPasswords";
        private const string TOKEN_KEY_DOCUMENTFILEPATH = "DocumentFilePath";
        private const string TOKEN_KEY_DOCUMENTFOLDERPATH = "DocumentFolderPath";

        /// <summary>
        /// This is a lazy regex match from one $ to the next. Unlike GetTokensClassic, it treats
        /// "$$" as an empty token and does not stop at spaces, though "." still stops at newlines.
        /// </summary>
        public static readonly string ReplacementTokenPattern = @"\$.*?\$";
        /// <summary>
        /// Group 1 is the text inside the braces: "{ENTER}" yields "ENTER", while "{A}" does not
        /// match, because at least two characters are required and the first may not be $ or
        /// whitespace.
        /// </summary>
        public static readonly string KeyboardTokenPattern = @"\{([^$\s][A-Za-z0-9:]+)\}";

        public char TokenIndicator { get; set; }
        public string LogMessage { get; set; }
        /// <summary>
        /// This must be assigned before Resolve, which enumerates it without a null check. Entries
        /// are applied in list order.
        /// </summary>
        public List<TokenInfoType> ReplacementValues { get; set; }

        /// <summary>
        /// Both events start with a no-op delegate, so Resolve can invoke them without a null
        /// check. Subscribers are added with +=.
        /// </summary>
        public EventHandler<TokenResolverEventArgs> BeforeResolveToken = new EventHandler<TokenResolverEventArgs>((object c, TokenResolverEventArgs d) => { /* do nothing */ });
        public EventHandler<TokenResolverEventArgs> AfterResolveToken = new EventHandler<TokenResolverEventArgs>((object c, TokenResolverEventArgs d) => { /* do nothing */ });

        public TokenResolver(char tokenIndicator = '$')
        {
            this.TokenIndicator = tokenIndicator;
        }

        /// <summary>
        /// Resolves the defined tokens against the defined replacement values.
        /// </summary>
        /// <param name="stringToResolve">The string to resolve.</param>
        /// <returns>A string with all expanded replacement values. Unfound tokens will not be replaced.</returns>
        public string Resolve(string stringToResolve)
        {
            StringBuilder log = new StringBuilder();
            // Escape first, so "$$Name$" with Name = "x" comes out as "$Name$" rather than "$x".
            string outString = stringToResolve.Replace(string.Format("{0}{0}", this.TokenIndicator), TokenResolver.ESCAPE_STRING);
            foreach (TokenInfoType v in this.ReplacementValues)
            {
                TokenResolverEventArgs resolveArgs = new TokenResolverEventArgs()
                {
                    TokenData = v,
                    Cancel = false
                };
                this.BeforeResolveToken(this, resolveArgs);

                // A handler that sets Cancel leaves this token's text unchanged and skips
                // AfterResolveToken. The skip is recorded in LogMessage, together with the value's
                // policy name.
                if (resolveArgs.Cancel)
                {
                    log.AppendLine(string.Format("Token was ignored by policy {0}: {1}", v.PolicyName, v.PropertyName));
                    continue;
                }

                // Plain string replacement of every occurrence of the indicator-wrapped name. A
                // value that contains another "$Name$" can still be replaced by a later entry in
                // the list.
                outString = outString.Replace(string.Format("{0}{1}{0}", this.TokenIndicator, v.PropertyName), v.PropertyValue);
                this.AfterResolveToken(this, resolveArgs);
            }
            outString = outString.Replace(TokenResolver.ESCAPE_STRING, this.TokenIndicator.ToString());

            // This is overwritten on every call, so it only ever reports the cancellations from
            // the latest Resolve.
            this.LogMessage = log.ToString();

            return outString;
        }

		/// <summary>
		/// Gets the tokens using a regular expression pattern.
		/// </summary>
		/// <param name="inputString">The input string.</param>
		/// <param name="pattern">The pattern.</param>
		/// <returns></returns>
		public static List<string> GetTokensRegex(string inputString, string pattern)
        {
            return Regex.Matches(inputString, pattern)
                .Cast<Match>()
                .Select(match => match.Value)
                .ToList();
        }


        /// <summary>
        /// Gets the tokens via char matching algorythm.
        /// </summary>
        /// <param name="inputString">The input string.</param>
        /// <param name="tokenCharacter">The token character.</param>
        /// <returns></returns>
        public static List<string> GetTokensClassic(string inputString, char tokenCharacter)
        {
            // A single pass: a token runs from an opening token character to the next one, unless
            // a space, a newline or a doubled character comes first.
            var tokens = new List<string>();

            bool matchfound = false;
            int startindex = 0;
            for (int i = 0; i < inputString.Length;)
            {
                // a token breaker ends any open match
                bool tokenBreakChar = IsTokenBreaker(inputString[i]);
                if (tokenBreakChar)
                {
                    // A token that is still open is dropped, so "$my name$" yields no token, and
                    // its closing $ opens a new match instead.
                    matchfound = false;
                    i++;
                    continue;
                }

                if (inputString[i] == tokenCharacter)
                {
                    // a doubled token character is an escaped token character
                    if (i + 1 < inputString.Length && inputString[i + 1] == tokenCharacter)
                    {
                        // An escaped pair also cancels any open match. For "$A$$B$", the match
                        // opened at index 0 is cancelled by the pair at indices 2–3, and the $ at
                        // index 5 opens a match that never closes, so no tokens are returned.
                        matchfound = false;
                        i++;
                        i++;
                        continue;   //continue from character after the escaping tokenCharacter
                    }

                    if (matchfound)
                    {
                        //we have the match end
                        matchfound = false; //cancel match
                        string substr = inputString.Substring(startindex, i - startindex + 1);
                        if (substr.Length > 0)
                        {
                            // The returned token includes both delimiters, e.g. "$Name$", and each
                            // occurrence is added, so repeated tokens show up more than once.
                            tokens.Add(substr);
                        }
                    }
                    else
                    {
                        //we have the match begin
                        matchfound = true;  //start new match
                        startindex = i; //store index
                    }
                }
                i++;
            }
            return tokens;
        }

        private static bool IsTokenBreaker(char c)
        {
            // We currently only use space and newline as delimiters

            if (c == ' ')
            {
                return true;
            }
            else if (c == '\n')
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Returns null for any name outside the built-in set, which TokenExtensions.ResolveTokens
        /// then tries to log as unresolved. Credential tokens prefer effectiveCredentials when it
        /// is given and otherwise fall back to the context object's effective values or an empty
        /// string. The password and passphrase entries carry the no-reveal policy.
        /// </summary>
        public TokenInfoType GetUnregisteredTokenInfo(
            string token, RoyalBase contextObject, CredentialInfo effectiveCredentials)
        {
            TokenInfoType newToken = new TokenInfoType(token, string.Empty);
            switch (token)
            {
                case "EffectiveUsername":
                    newToken.PropertyValue = effectiveCredentials == null ? 
                        (contextObject?.EffectiveUsername ?? string.Empty) : 
                        effectiveCredentials.Username;
                    newToken.PolicyName = string.Empty;
                    break;
                case "EffectiveUserdomain":
                    newToken.PropertyValue = effectiveCredentials == null ?
                        CytaTro.Utils.StringExtensions.GetDomainFromString(contextObject?.EffectiveUsername ?? string.Empty) :
                        CytaTro.Utils.StringExtensions.GetDomainFromString(effectiveCredentials.Username);
                    newToken.PolicyName = string.Empty;
                    break;
                case "EffectiveUsernameWithoutDomain":
                    newToken.PropertyValue = effectiveCredentials == null ?
                        CytaTro.Utils.StringExtensions.GetUsernameFromString(contextObject?.EffectiveUsername ?? string.Empty) :
                        CytaTro.Utils.StringExtensions.GetUsernameFromString(effectiveCredentials.Username);
                    newToken.PolicyName = string.Empty;
                    break;
                case "EffectivePassword":
                    newToken.PropertyValue = effectiveCredentials == null ?
                        (contextObject?.EffectivePassword ?? string.Empty) :
                        effectiveCredentials.Password;
                    newToken.PolicyName = TokenResolver.POLICY_DO_NOT_ALLOW_REVEAL_PASSWORDS;
                    break;
                case "EffectiveKeyFile":
                    newToken.PropertyValue = effectiveCredentials == null ?
                        (contextObject?.EffectiveKeyFile ?? string.Empty) :
                        effectiveCredentials.Keyfile;
                    newToken.PolicyName = string.Empty;
                    break;
                case "EffectivePassphrase":
                    newToken.PropertyValue = effectiveCredentials == null ?
                        (contextObject?.EffectivePassphrase ?? string.Empty) :
                        effectiveCredentials.Passphrase;
                    newToken.PolicyName = TokenResolver.POLICY_DO_NOT_ALLOW_REVEAL_PASSWORDS;
                    break;
                case "EffectiveID":
                    // The ID always comes from the context object, even when credentials are
                    // supplied.
                    newToken.PropertyValue = contextObject?.EffectiveID ?? string.Empty;
                    newToken.PolicyName = string.Empty;
                    break;
                case TOKEN_KEY_DOCUMENTFILEPATH:
                {
                    newToken.PolicyName = string.Empty;
                    newToken.PropertyValue = string.Empty;

                    DallaRex document;
                    if (TryGetContextDocument(contextObject, out document))
                    {
                        // The file name is used as stored, with no existence check, unlike the
                        // folder path below.
                        newToken.PropertyValue = document.FileName;
                    }

                    break;
                }
                case TOKEN_KEY_DOCUMENTFOLDERPATH:
                {
                    newToken.PolicyName = string.Empty;
                    newToken.PropertyValue = string.Empty;

                    DallaRex document;
                    // The folder path stays empty unless the document's file exists on disk.
                    if (TryGetContextDocument(contextObject, out document) && File.Exists(document.FileName))
                    {
                        newToken.PropertyValue = Path.GetDirectoryName(document.FileName);
                    }

                    break;
                }
                default:
                    return null;
            }

            return newToken;
        }

        private bool TryGetContextDocument(RoyalBase royalObject, out DallaRex document)
        {
            document = null;

            DallaRex contextDocument = royalObject?.GetDocument();
            // A null object or document, or one flagged by any of these three document kinds,
            // yields false, so both document path tokens resolve to an empty string.
            if (contextDocument == null ||
                contextDocument.IsOnePasswordDocument ||
                contextDocument.IsLastPassDocument ||
                contextDocument.IsDocumentStoreDocument)
            {
                return false;
            }

            document = contextDocument;
            return true;
        }
    }
}
