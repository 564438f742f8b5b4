using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using RoyalApps.Extensions.Logging;
using CytaTro.Utils;

namespace TaltaBex.Utils
{
    /// <summary>
    /// Entry points for replacing $token$ placeholders in text with values from a RoyalBase object,
    /// plus duplicate-name suggestions for copied objects.
    /// </summary>
    public static class TokenExtensions
    {
        private const string TOKEN_BREAKER_PATTERN = @"\\u200b|\u200b";
        /// <summary>
        /// The marker contains no '$', space or newline, so it stays inside the token it breaks.
        /// The token name then matches no property and the token is left alone. The marker is
        /// removed only after all replacements are done.
        /// </summary>
        private const string TOKEN_BREAKER_MARKER = "<<!!-ROYAL-REPLACE-WITH-NOTHING-!!>>";

        /// <summary>
        /// Resolve custom validation properties for RoyalBase derived objects (RoyalEntry, RoyalFolder etc.).<br />
        /// </summary>
        /// <param name="inputString">The string to search for tokens.</param>
        /// <param name="contextObject">The RoyalBase object to resolve the tokens for.</param>
        /// <param name="thisResolverObject">The RoyalBase object to resolve "this" tokens for.</param>
        /// <param name="logAction">The action to perform when an exception is being logged. If left empty, no logging will occur.</param>
        /// <param name="beforeAction">The action to execute before resolving a token. Can be used to cancel individual resolution events.</param>
        /// <param name="afterAction">The action to execute after resolving a token. Can be used e.g. for logging.</param>
        /// <returns>The inputString with resolved tokens.</returns>
        public static string ResolveTokens(this string inputString, RoyalBase contextObject, CredentialInfo effectiveCredentials = null, RoyalBase thisResolverObject = null, CredentialInfo thisResolverObjectCreds = null, RoyalDynamicCredential dynamicCredentialResolverObject = null, RoyalBase dynamicCredentialTargetObject = null, Action<object, TokenResolverEventArgs> logAction = null, Action<object, TokenResolverEventArgs> beforeAction = null, Action<object, TokenResolverEventArgs> afterAction = null, IClipboardService clipboardService = null, ITotpService totpService = null)
        {
            // Null input gives an empty string, never null. Callers can chain the result.
            if (inputString == null)
            {
                return string.Empty;
            }

            // The first pass resolves against contextObject. "this." tokens are kept out of its
            // unresolved log because the passes below may still resolve them.
            string ret = inputString.ResolveTokens(contextObject, effectiveCredentials, logAction, beforeAction, 
                afterAction, clipboardService, totpService, ignoreThisPrefixForLogging: true);

            // Without a "this" object no further passes run, so "DynamicCredential." and "Target."
            // tokens are left unresolved too.
            if (thisResolverObject == null)
            {
                return ret;
            }

            /*
             * Now there may be still remaining "this." tokens, so lets resolve the remaining tokens against
             * the passed thisResolverObject...
             */
            bool resolveThisTokens = false;
            foreach (var tkn in GetTokens(ret))
            {
                // Removes every '$', so "$this.Name$" becomes "this.Name".
                string tokenStripped = tkn.Replace('$'.ToString(), string.Empty);
                if (tokenStripped.StartsWith(TokenResolver.TOKEN_THIS))
                {
                    // Drops the prefix so "$this.Name$" becomes "$Name$" for the next pass.
                    // Replace acts on every occurrence of that text in ret, not only inside the
                    // token.
                    ret = ret.Replace(tokenStripped, tokenStripped.Substring(TokenResolver.TOKEN_THIS.Length)); // remove the "this." part from the string
                    resolveThisTokens = true;
                }
            }
            // The pass runs only when at least one prefix was stripped. Otherwise nothing would
            // change and tokens left unresolved would be logged again.
            if (resolveThisTokens)
            {
                // Logging keeps the "this." prefix here. The DynamicCredential and Target prefixes
                // stay hidden by their defaults because later passes handle them.
                ret = ret.ResolveTokens(thisResolverObject, thisResolverObjectCreds, logAction, beforeAction, 
                    afterAction, clipboardService, totpService, ignoreThisPrefixForLogging: false);
            }

            /*
             * Now there may be still remaining "DynamicCredential." tokens, so lets resolve the remaining tokens against
             * the dynamicCredentialResolverObject...
             */
            bool resolveDynamicCredentialTokens = false;
            // Tokens are scanned again because the previous pass may have inserted values that
            // contain new tokens. The passes always run in this order: this, DynamicCredential,
            // Target.
            foreach (var tkn in GetTokens(ret))
            {
                string tokenStripped = tkn.Replace('$'.ToString(), string.Empty);
                if (tokenStripped.StartsWith(TokenResolver.TOKEN_DYNAMICCREDENTIAL))
                {
                    ret = ret.Replace(tokenStripped, tokenStripped.Substring(TokenResolver.TOKEN_DYNAMICCREDENTIAL.Length)); // remove the "DynamicCredential." part from the string
                    resolveDynamicCredentialTokens = true;
                }
            }
            if (resolveDynamicCredentialTokens)
            {
                // This pass uses thisResolverObjectCreds, not credentials of its own. If
                // dynamicCredentialResolverObject is null, the inner call returns the text
                // unchanged, so stripped tokens stay as plain "$X$".
                ret = ret.ResolveTokens(dynamicCredentialResolverObject, thisResolverObjectCreds, logAction, beforeAction, 
                    afterAction, clipboardService, totpService, 
                    ignoreThisPrefixForLogging: false);
            }

            /*
             * Now there may be still remaining "Target." tokens, so lets resolve the remaining tokens against
             * the dynamicCredentialTargetObject...
             */
            bool resolveTargetTokens = false;
            foreach (var tkn in GetTokens(ret))
            {
                string tokenStripped = tkn.Replace('$'.ToString(), string.Empty);
                if (tokenStripped.StartsWith(TokenResolver.TOKEN_TARGET))
                {
                    ret = ret.Replace(tokenStripped, tokenStripped.Substring(TokenResolver.TOKEN_TARGET.Length)); // remove the "Target." part from the string
                    resolveTargetTokens = true;
                }
            }
            if (resolveTargetTokens)
            {
                // The Target pass also uses thisResolverObjectCreds. A null target leaves the
                // de-prefixed tokens in place.
                ret = ret.ResolveTokens(dynamicCredentialTargetObject, thisResolverObjectCreds, logAction, beforeAction, 
                    afterAction, clipboardService, totpService, 
                    ignoreThisPrefixForLogging: false);
            }

            return ret;
        }

        /// <summary>
        /// Resolve custom validation properties for RoyalBase derived objects (RoyalEntry, RoyalFolder etc.).<br />
        /// </summary>
        /// <param name="inputString">The string to search for tokens.</param>
        /// <param name="contextObject">The RoyalBase object to resolve the tokens for.</param>
        /// <param name="logAction">The action to perform when an exception is being logged. If left empty, no logging will occur.</param>
        /// <param name="beforeResolveTokenCallback">The action to execute before resolving a token. Can be used to cancel individual resolution events.</param>
        /// <param name="afterResolveTokenCallback">The action to execute after resolving a token. Can be used e.g. for logging.</param>
        /// <param name="ignoreThisPrefixForLogging">Set this to true, if you want the logging system to cut off the "this." prefix from possible unresolved tokens. For example, if you resolve "this.Name" with the name of the password entry, and the password entry field "Name" contains the string "ReplaceMe", the result is the same as having the entry in question replace its Name field with the value of the Name field via self-referencing. On any failure to resolve ("no record found", typically), the logger function gets called. If set to true, the "this." should be cut off as to not confuse the user that a "This" property was not found. If set to false, unresolved properties will be logged with their original "This" prefix.</param>
        /// <returns>The inputString with resolved tokens.</returns>
        public static string ResolveTokens(this string inputString, RoyalBase contextObject, CredentialInfo effectiveCredentials, Action<object, TokenResolverEventArgs> logAction = null, Action<object, TokenResolverEventArgs> beforeResolveTokenCallback = null, Action<object, TokenResolverEventArgs> afterResolveTokenCallback = null, IClipboardService clipboardService = null, ITotpService totpService = null, bool ignoreThisPrefixForLogging = true, bool ignoreDynamicCredentialPrefixForLogging = true, bool ignoreTargetPrefixForLogging = true)
        {
            // Null input gives an empty string, the same rule as the overload above.
            if (inputString == null)
            {
                return string.Empty;
            }

            // Without a context object nothing can be looked up. The input comes back as is, with
            // no logging and no token-breaker handling.
            if (contextObject == null)
            {
                return inputString; // cannot resolve token w/o contextObject
            }

            StringBuilder log = new StringBuilder();

            TokenResolver resolver = new TokenResolver();

            List<TokenInfoType> replacementValues = new List<TokenInfoType>(); // this will go into inputstring via .Resolve()

            // Records each custom property token already handled in this call, so repeats can be
            // reported.
            List<string> addedThisTick = new List<string>();
            StringBuilder duplicateTokens = new StringBuilder();

            // The resolver fires these events once per replacement value in Resolve, so a callback
            // can set Cancel to skip a value.
            resolver.BeforeResolveToken += (sender, e) =>
            {
                beforeResolveTokenCallback?.Invoke(sender, e);
            };
            resolver.AfterResolveToken += (sender, e) =>
            {
                afterResolveTokenCallback?.Invoke(sender, e);
            };

            // escape permitted fake tokens upfront, so they are never resolved
            inputString = Regex.Replace(inputString, TOKEN_BREAKER_PATTERN, TOKEN_BREAKER_MARKER, RegexOptions.IgnoreCase);

            // list containts an enumeration of the tokens including their $ characters
            List<string> tokens = GetTokens(inputString);

            // GetTokens returns one entry per occurrence, so a token used twice is handled twice.
            // Each pass adds another value with the same name.
            for (int i = 0; i < tokens.Count; ++i)
            {
                string t = tokens[i];

                string propName = t.Replace('$'.ToString(), string.Empty);
                string policyName = string.Empty;

                // Custom property tokens look like "$CustomProperty.<ReplacementTokenString>$".
                if (t.StartsWith("$CustomProperty.") && t.EndsWith("$"))
                {
                    // custom property
                    bool isDefinedCustomProperty = false;

                    // Every custom property is checked, not just the first match. Two properties
                    // with the same replacement token both add values and are reported as
                    // duplicates.
                    foreach (RoyalCustomProperty cp in contextObject.CustomPropertiesList)
                    {
                        string replaceToken = cp.ReplacementTokenString;
                        string tokenCandidate = "CustomProperty." + replaceToken;
                        if (propName != tokenCandidate)
                        {
                            // token does not match: better luck next time..
                            continue;
                        }

                        isDefinedCustomProperty = true;

                        // Catches both a repeated token in the input and two properties sharing
                        // one token.
                        if (addedThisTick.Contains(propName))
                        {
                            duplicateTokens.AppendLine(propName);
                        }
                        addedThisTick.Add(propName);
                        // Any type not in this list is treated as secret, so the value carries the
                        // reveal-password policy. Once set, policyName stays set for later
                        // matching properties of the same token.
                        if (cp.Type != "Address" &&
                            cp.Type != "Boolean" &&
                            cp.Type != "Date" &&
                            cp.Type != "Email" &&
                            cp.Type != "List" &&
                            cp.Type != "Phone" &&
                            cp.Type != "Placeholder" &&
                            cp.Type != "String" &&
                            cp.Type != "URL")
                        {
                            policyName = "DoNotAllowRevealPasswords";
                        }

                        if (cp.Type == "Boolean")
                        {
                            // Boolean values are written as "Yes" or "No", not True or False.
                            replacementValues.Add(new TokenInfoType(propName, cp.BooleanValue ? "Yes" : "No", policyName));
                        }
                        else if (cp.Type == "Date")
                        {
                            // Uses the current culture's default date format, unlike DateTime
                            // tokens, which are invariant.
                            replacementValues.Add(new TokenInfoType(propName, cp.DateValue.ToString(), policyName));
                        }
                        else
                        {
                            replacementValues.Add(new TokenInfoType(propName, cp.StringValue, policyName));
                        }
                    }

                    if (!isDefinedCustomProperty)
                    {
                        log.AppendLine(propName);
                    }
                }
                else if (t.StartsWith("$DateTime.") && t.EndsWith("$"))
                {
                    try
                    {
                        // DateTime token
                        string formatString = t.Replace("$DateTime.", "").TrimEnd('$');
                        // Example: "$DateTime.yyyy-MM-dd$" uses the format "yyyy-MM-dd" with
                        // invariant culture. An invalid format throws and is logged below. The
                        // format cannot contain a space or '$', because those end the token.
                        TokenInfoType newToken = new TokenInfoType(propName, DateTime.Now.ToString(formatString, System.Globalization.DateTimeFormatInfo.InvariantInfo));
                        replacementValues.Add(newToken);
                    }
                    catch (Exception e)
                    {
                        log.AppendLine("Token " + t + " cannot be resolved: " + e.Message);
                    }
                }
                else if (t.StartsWith("$Env.") && t.EndsWith("$"))
                {
                    try
                    {
                        // EnvironmentVariable token
                        string envVarName = t.Replace("$Env.", "").TrimEnd('$');
                        // Example: "$Env.TEMP$" expands "%TEMP%". An undefined variable is left as
                        // the literal text "%TEMP%", not an empty string, and is not logged.
                        TokenInfoType newToken = new TokenInfoType(propName, Environment.ExpandEnvironmentVariables("%" + envVarName + "%"));
                        replacementValues.Add(newToken);
                    }
                    catch (Exception e)
                    {
                        log.AppendLine("Environment variable token " + t + " cannot be resolved: " + e.Message);
                    }
                }
                else if (t == "$Clipboard$")
                {
                    // A missing clipboard service is logged, and the token stays in the text.
                    if (clipboardService == null)
                    {
                        log.AppendLine("Clipboard service is not available.");
                    }
                    else
                    {
                        TokenInfoType newToken = new TokenInfoType(propName, clipboardService.GetClipboardText());
                        replacementValues.Add(newToken);
                    }
                }
                else if (t == "$MfaCode$")
                {
                    // Resolve the effective credential's TOTP MFA code.

                    /* 
                     * If the dynamic code has expired, get a new one.
                     * Typically in this situation, the token resolution gets executed long after the object resolution,
                     * so the UI refresh loop might not have had time yet to refresh the code, even if the user typed
                     * the code on the object screen. So we forcefully refresh the code resolution here.
                     */
                    if (effectiveCredentials?.MfaCodeGenerated == true && totpService != null)
                    {
                        // Forced refresh so the code inserted is current, not one that has expired
                        // since the object was resolved.
                        totpService.RefreshMfaCode(effectiveCredentials, true);
                    }

                    // A null credential or a blank code means nothing is added. The token then
                    // stays in the text and is logged.
                    if (!string.IsNullOrWhiteSpace(effectiveCredentials?.MfaCode))
                    {
                        TokenInfoType newToken = new TokenInfoType(propName, effectiveCredentials.MfaCode, 
                            policyName: "DoNotAllowRevealPasswords");
                        replacementValues.Add(newToken);
                    }
                    else
                    {
                        log.AppendLine("TOTP MFA code not available.");
                    }
                }
                else if (t.StartsWith("$MfaCode[") && t.EndsWith("]$"))
                {
                    // Resolve the effective credential's TOTP MFA code character.
                    try
                    {
                        /* 
                         * If the dynamic code has expired, get a new one.
                         * Typically in this situation, the token resolution gets executed long after the object resolution,
                         * so the UI refresh loop might not have had time yet to refresh the code, even if the user typed
                         * the code on the object screen. So we forcefully refresh the code resolution here.
                         */
                        if (effectiveCredentials?.MfaCodeGenerated == true && totpService != null)
                        {
                            // Same forced refresh as for $MfaCode$, so every character comes from
                            // a current code.
                            totpService.RefreshMfaCode(effectiveCredentials, true);
                        }

                        // Remove the token start and end marker.
                        string charIndexString = t.Replace("$MfaCode[", "").TrimEnd('$').TrimEnd(']');
                        // Example: "$MfaCode[0]$" gives the first character of the code. A
                        // non-numeric or out-of-range index adds nothing and logs nothing, so the
                        // token stays in the text.
                        if (int.TryParse(charIndexString, out int charIndex) &&
                            charIndex <= effectiveCredentials.MfaCode.Length - 1 &&
                            charIndex >= 0)
                        {
                            // A single character still carries the reveal-password policy, like
                            // the full code.
                            char code = effectiveCredentials.MfaCode[charIndex];
                            TokenInfoType newToken = new TokenInfoType(propName, code.ToString(),
                            policyName: "DoNotAllowRevealPasswords");
                            replacementValues.Add(newToken);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception here, including a null credential or a null code, ends up
                        // in the log.
                        log.AppendLine("TOTP MFA code character not available: " + e.Message);
                    }
                }
                else
                {
                    // default handling of all other properties
                    if (contextObject.RegisteredPasswordProperties.ContainsKey(propName))
                    {
                        policyName = "DoNotAllowRevealPasswords";
                    }

                    // Names that are neither registered nor registered as passwords go to the
                    // "Effective*" and document-path lookup.
                    if (!contextObject.RegisteredPasswordProperties.ContainsKey(propName) &&
                        !contextObject.RegisteredProperties.ContainsKey(propName))
                    {
                        // try to find IDs
                        TokenInfoType idToken = resolver.GetUnregisteredTokenInfo(propName, contextObject, effectiveCredentials);
                        if (idToken != null)
                        {
                            // A value from the unregistered lookup is used as is. The continue
                            // skips the logging below.
                            replacementValues.Add(idToken);
                            continue;
                        }

                        /* 
                         * This is called if the token is not a standard royal object token or a vault token. The token
                         * is either unknown or invalid. Cutting off the prefixed tokens in this layer under some
                         * conditions is intentional as this layer might be the one handling vault tokens; and this
                         * token can be valid on several levels. But we dont want to log every vault token that might
                         * not be resolvable on this level, since this is the situation that many token resolvements
                         * will see when parsing vault tokens.
                         */
                        if (!(ignoreThisPrefixForLogging && propName.StartsWith(TokenResolver.TOKEN_THIS)) && 
                            !(ignoreDynamicCredentialPrefixForLogging && propName.StartsWith(TokenResolver.TOKEN_DYNAMICCREDENTIAL)) &&
                            !(ignoreTargetPrefixForLogging && propName.StartsWith(TokenResolver.TOKEN_TARGET)))
                        {
                            // A name reaches the log only when no ignore flag covers its prefix.
                            log.AppendLine(propName);
                        }
                    }
                    else
                    {
                        try
                        {
                            // A property getter that throws is logged with its message, and the
                            // token stays unresolved.
                            replacementValues.Add(new TokenInfoType(propName, contextObject.GetPropertyValueByName(propName), policyName));
                        }
                        catch (Exception exc)
                        {
                            log.AppendLine(propName + " (" + exc.Message + ")");
                        }
                    }
                }
            }

            // The log action runs at most once per call, combining unresolved names and
            // duplicates. Nothing is logged when both are empty.
            if (!string.IsNullOrWhiteSpace(log.ToString()) || !string.IsNullOrWhiteSpace(duplicateTokens.ToString()))
            {
                string message = string.Format("{0}{1}", log, Environment.NewLine);

                if (!string.IsNullOrWhiteSpace(duplicateTokens.ToString()))
                {
                    message += string.Format("There were duplicate tokens during resolution:{0}{1}", Environment.NewLine, duplicateTokens);
                }

                logAction?.Invoke(
                    null, 
                    new TokenResolverEventArgs() {ResolverMessage = message, ContextObject = contextObject });
            }

            // The values are applied in the order they were collected. Before and after events
            // fire per value inside Resolve.
            resolver.ReplacementValues = replacementValues;
            string outString = resolver.Resolve(inputString);

            // remove token break character
            outString = outString.Replace(TOKEN_BREAKER_MARKER, string.Empty);

            return outString;
        }

        /// <summary>
        /// Gets the tokens as defined by the passed token marker character ($token$)
        /// </summary>
        /// <param name="inputString">The input string.</param>
        /// <returns></returns>
        public static List<string> GetTokens(string inputString)
        {
            // Uses the character scan, not the regex. Only space and newline break a token, and
            // "$$" is an escape.
            return TokenResolver.GetTokensClassic(inputString, '$');
        }

        /// <summary>
        /// Finds a duplicate entry name or folder name which has no exact duplicate inside the same folder.<br />
        /// The name parameter is a suggested entry name or a folder name. This tests if another entry exists with the 
        /// same name. If it does, it will start appending " - Duplicate n" to the end of the name until an 
        /// unused name was found. 
        /// </summary>
        /// <param name="name">The suggested name to check for duplicates.</param>
        /// <param name="folder">The folder to duplicate the object into.</param>
        /// <returns></returns>
        public static string FindDuplicateName(this string name, RoyalFolder folder)
        {
            // Only an exact, case-sensitive name match counts as a clash.
            if (folder.GetChildren(false, ObjectScopes.ExcludeTrashcan).All(c => c.Name != name))
            {
                return name; // results in no child with same name
            }

            if (!name.Contains(" - Duplicate ") && !name.EndsWith(" - Duplicate"))
            {
                // no "- Duplicate" found in name
                string dupName = name + " - Duplicate";
                if (!folder.GetRoyalObject<RoyalBase>(ObjectScopes.ExcludeTrashcan).Any(n => n.Name == dupName))
                {
                    return dupName;
                }

                // dupName exists: append "- Duplicate 2"
                return FindDuplicateName(string.Format("{0} {1}", dupName, 2), folder);
            }
            else if (name.EndsWith(" - Duplicate"))
            {
                return FindDuplicateName(string.Format("{0} {1}", name, 2), folder);
            }
            else
            {
                // found " - Duplicate " in name
                // detect number at the end of the string and increase all consecutive duplicate strings
                // if name is "dir f - Duplicate 12", this should lead to "dir f - Duplicate 13"
                try
                {
                    string[] nameparts = name.Split(" ".ToCharArray());
                    // Splits on single spaces. "a b - Duplicate 3" gives
                    // "a","b","-","Duplicate","3", so the number must be the last part and
                    // "Duplicate" the one before it.
                    if (nameparts.Length > 3 && nameparts[nameparts.Length - 2] == "Duplicate")
                    {
                        int result = 0;
                        if (!int.TryParse(nameparts[nameparts.Length - 1], out result))
                        {
                            // A non-numeric suffix such as "x - Duplicate y" appends another " -
                            // Duplicate" without checking the folder.
                            return name + " - Duplicate";
                        }

                        // Writes the parsed number back, so "Duplicate 007" is normalized to
                        // "Duplicate 7" before the search.
                        nameparts[nameparts.Length - 1] = result.ToString();

                        // if name is "dir f - Duplicate 12" then nameparts is "dir", "f", "-", "Duplicate", "12"
                        string newName = String.Join(" ", nameparts);

                        // loop while name still exists in folder
                        // finally returns new name with increased duplicate number
                        while (folder.GetRoyalObject<RoyalBase>(ObjectScopes.ExcludeTrashcan).Any(n => n.Name == newName))
                        {
                            result++;
                            nameparts[nameparts.Length - 1] = result.ToString();
                            newName = String.Join(" ", nameparts);
                        }

                        return newName;
                    }
                    else
                    {
                        return name + " - Duplicate";
                    }
                } 
                catch
                {
                    return name + " - Duplicate";
                }
            }
        }
    }

    /// <summary>
    /// One replacement value: the token name without '$', its text, and a policy name. An empty
    /// policy name means no restriction.
    /// </summary>
    public class TokenInfoType
    {
        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }
        public string PolicyName { get; set; }

        public TokenInfoType(string propertyName, string propertyValue, string policyName = "")
        {
            this.PropertyName = propertyName;
            this.PropertyValue = propertyValue;
            this.PolicyName = policyName;
        }
    }
}
