/*
 * Wraps an MSAL public client for Azure AD B2C so an app can sign users in under sign-in,
 * sign-up/sign-in, profile-edit or password-reset policies and then call web APIs with a bearer
 * token. Each policy name is turned into an authority URL at construction, and cached users are
 * matched to a policy by decoding part of their identifier. The sign-in flows record which one ran
 * last in _lastSignMode. The GET, POST and PUT helpers first ask for a token silently under that
 * flow's policy, rerun the flow interactively if MSAL needs UI, and then send the request. MSAL
 * and HTTP errors reach callers as the package's own exception types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

using Microsoft.Identity.Client;

using Newtonsoft.Json;

using RaldaDor.AADB2C.Definitions;
using RaldaDor.AADB2C.Errors;
using RaldaDor.AADB2C.Helpers;

namespace RaldaDor.AADB2C
{
    public class AuthenticationService
    {
        /* Constants */

        private const string k_policy_default_sign_in = "B2C_1_SiV2";
        private const string k_policy_default_sign_up_sign_in = "B2C_1_SuSi";
        private const string k_policy_default_edit_profile = "B2C_1_edit_profile";
        private const string k_policy_default_reset_password = "B2C_1_ResetV2";
        private const string k_media_type_value = "application/json";
        private const string k_token_type = "Bearer";

        /* B2C Error codes */

        private const string k_reset_password_code_error = "AADB2C90118";
        private const string k_authentication_canceled_error = "authentication_canceled";
        private const string k_user_mismatch = "user_mismatch";

        /* Members */

        private readonly PublicClientApplication _authenticationClient;
        private readonly string _clientId;
        private readonly string _tenant;
        private readonly string _authoritySignIn;
        private readonly string _authoritySignUpSignIn;
        private readonly string _authorityEditProfile;
        private readonly string _authorityResetPassword;
        private readonly string _policySignIn;
        private readonly string _policySignUpSignIn;
        private readonly string _policyEditProfile;
        private readonly string _policyResetPassword;
        private readonly string[] _apiScopes;
        /// <summary>
        /// Starts as Nothing and is set by the sign-in flows before they call MSAL.
        /// GetAccessTokenAsync reads it to pick the silent policy and the interactive fallback.
        /// </summary>
        private SignMode _lastSignMode;

        /* Inner enums */

        private enum SignMode
        {
            /// <summary>
            /// Default value of _lastSignMode; every mode check treats it the same as SignInMode.
            /// </summary>
            Nothing,
            SignUpSignInMode,
            SignInMode
        }

        /* Constructos */

        public AuthenticationService(string clientId, string tenant, string[] apiScopes)
        {
            // apiScopes is not checked and is stored as given.
            if (string.IsNullOrEmpty(clientId) || string.IsNullOrEmpty(tenant))
            {
                throw new ArgumentException();
            }
            _clientId = clientId;
            _tenant = tenant;
            _policySignIn = k_policy_default_sign_in;
            _policySignUpSignIn = k_policy_default_sign_up_sign_in;
            _policyEditProfile = k_policy_default_edit_profile;
            _policyResetPassword = k_policy_default_reset_password;
            _apiScopes = apiScopes;
            _authoritySignIn = ComposeAuthority(_policySignIn);
            _authoritySignUpSignIn = ComposeAuthority(_policySignUpSignIn);
            _authorityEditProfile = ComposeAuthority(_policyEditProfile);
            _authorityResetPassword = ComposeAuthority(_policyResetPassword);
            // This overload gives the client the sign-up/sign-in authority, while the other
            // overload uses the sign-in authority; every token request below passes its own
            // authority explicitly.
            _authenticationClient = new PublicClientApplication(_clientId, _authoritySignUpSignIn, TokenCacheHelper.GetUserCache());
        }

        /* Override constructor */

        public AuthenticationService(string clientId, string tenant, string policySignIn, string policySignUpSignIn, string policyEditProfile, string policyResetPassword, string[] apiScopes)
        {
            // All four policy names must be non-empty, otherwise ArgumentException is thrown
            // before any field is set.
            if (string.IsNullOrEmpty(clientId) || string.IsNullOrEmpty(tenant) || string.IsNullOrEmpty(policySignIn) || 
                string.IsNullOrEmpty(policySignUpSignIn) || string.IsNullOrEmpty(policyEditProfile) || string.IsNullOrEmpty(policyResetPassword))
            {
                throw new ArgumentException();
            }
            _clientId = clientId;
            _tenant = tenant;
            _policySignIn = policySignIn;
            _policySignUpSignIn = policySignUpSignIn;
            _policyEditProfile = policyEditProfile;
            _policyResetPassword = policyResetPassword;
            _apiScopes = apiScopes;
            _authoritySignIn = ComposeAuthority(_policySignIn);
            _authoritySignUpSignIn = ComposeAuthority(_policySignUpSignIn);
            _authorityEditProfile = ComposeAuthority(_policyEditProfile);
            _authorityResetPassword = ComposeAuthority(_policyResetPassword);
            _authenticationClient = new PublicClientApplication(_clientId, _authoritySignIn, TokenCacheHelper.GetUserCache());
        }

        /* Auxilary methods */

        private IUser GetUserByPolicy(IEnumerable<IUser> users, string policy)
        {
            // Policy is found at the end of User Identifier
            foreach (var user in users)
            {
                // Takes the text before the first dot, Base64Url-decodes it and requires it to end
                // with the lowercased policy. For example, B2C_1_SiV2 matches only a decoded
                // segment ending in b2c_1_siv2, because the decoded text is not lowercased. A
                // first segment that is not valid Base64 makes Convert throw FormatException.
                if (Base64UrlDecode(user.Identifier.Split('.')[0]).EndsWith(policy.ToLower()))
                    return user;
            }
            // Reached when no cached user fits, including an empty cache; callers pass this null
            // straight to MSAL.
            return null;
        }

        private string Base64UrlDecode(string text)
        {
            // Maps the URL-safe alphabet back to standard Base64.
            text = text.Replace('-', '+').Replace('_', '/');
            // Pads to a multiple of four. Length 10 gives (4 - 2) % 4 = 2 '=' for 12 characters,
            // while length 8 gives (4 - 0) % 4 = 0, so nothing is added.
            text = text.PadRight(text.Length + (4 - text.Length % 4) % 4, '=');

            byte[] data = Convert.FromBase64String(text);

            return Encoding.UTF8.GetString(data, 0, data.Count());
        }

        private string ComposeAuthority(string policy)
        {
            // Fills both placeholders of the template; for example, tenant T and policy B2C_1_SuSi
            // give .../tfp/T/B2C_1_SuSi/oauth2/v2.0/authorize.
            return AzureIdentifiers.BaseAuthority.Replace("{tenant}", _tenant).Replace("{policy}", policy);
        }

        private async Task<AuthenticationResult> ResetPasswordAsync(string policy)
        {
            try
            {
                // Reset password when HTTP 400 is returned on Sign Up/Sign In Error
                var user = GetUserByPolicy(_authenticationClient.Users, policy);

                // Looks up the user cached under the flow that asked for the reset, not under the
                // reset policy, then runs the reset policy interactively. This result supplies the
                // token the caller returns; no new sign-in follows.
                return await _authenticationClient.AcquireTokenAsync(_apiScopes, user, UIBehavior.SelectAccount, string.Empty, null, _authorityResetPassword);
            }
            catch (MsalServiceException ex)
            {
                // Cancel becomes AuthenticationCanceledException; every other failure is wrapped
                // as AuthenticationException.
                if (ex.ErrorCode == k_authentication_canceled_error)
                {
                    /* User has selected Cancel, sent to AuthenticationCanceledException! */

                    throw new AuthenticationCanceledException();
                }
                throw new AuthenticationException(ex);
            }
            catch (Exception ex)
            {
                throw new AuthenticationException(ex);
            }
        }

        /// <summary>
        /// Tries the cache first using the policy of the last interactive flow. When MSAL says UI
        /// is required, it runs that flow again and returns its token, or the reset result's token
        /// after a password reset.
        /// </summary>
        private async Task<string> GetAccessTokenAsync()
        {
            try
            {
                // While _lastSignMode is still Nothing, this resolves to the sign-in policy and
                // authority.
                var policy = GetPolicyFromCurrentSignMode();
                var authority = GetAuthorityFromCurrentMode();
                var user = GetUserByPolicy(_authenticationClient.Users, policy);
                // The false argument does not force a refresh, so a valid cached token is returned
                // without a round trip.
                var result = await _authenticationClient.AcquireTokenSilentAsync(_apiScopes, user, authority, false);

                return result.AccessToken;
            }
            catch (MsalUiRequiredException)
            {
                // Reruns the flow recorded in _lastSignMode, and Nothing falls through to sign-in.
                // Exceptions from that flow leave this catch directly rather than through the
                // handler below, so cancellation still arrives as AuthenticationCanceledException.
                return _lastSignMode == SignMode.SignUpSignInMode ? await InternalSignUpSignInAsync() : await InternalSignInAsync();
            }
            catch (Exception ex)
            {
                // Also covers the FormatException from decoding a cached user's identifier.
                throw new AuthenticationException(ex);
            }
        } 

        private string GetPolicyFromCurrentSignMode()
        {
            return _lastSignMode != SignMode.SignUpSignInMode ? _policySignIn : _policySignUpSignIn;
        }

        private string GetAuthorityFromCurrentMode()
        {
            return _lastSignMode != SignMode.SignUpSignInMode ? _authoritySignIn : _authoritySignUpSignIn;
        }

        private async Task<T> GetRequestAsync<T>(string url, string accessToken)
        {
            // Returned only when deserialization itself yields default(T); every failure path
            // throws instead.
            var result = default(T);

            try
            {
                var requestMessage = new HttpRequestMessage(HttpMethod.Get, url);
                // accessToken was fetched by the public wrapper before this runs, so any sign-in
                // UI has already finished.
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue(k_token_type, accessToken);
                var httpClient = new HttpClient();
                var response = await httpClient.SendAsync(requestMessage);

                // Any non-2xx status throws HttpRequestException, which the catch below turns into
                // ApiRequestException with the original kept as inner exception.
                response.EnsureSuccessStatusCode();

                result = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
            catch (AuthenticationException)
            {
                // Lets AuthenticationException pass unwrapped instead of turning into
                // ApiRequestException.
                throw;
            }
            catch (Exception ex)
            {
                throw new ApiRequestException(ex);
            }
            return result;
        }

        private async Task<T> PostRequestAsync<T, U>(string url, U content, string accessToken)
        {
            var result = default(T);

            try
            {
                // The body is the Json.NET serialization of content, sent as UTF-8
                // application/json.
                var stringContent = new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, k_media_type_value);
                var requestMessage = new HttpRequestMessage(HttpMethod.Post, url);
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue(k_token_type, accessToken);
                requestMessage.Content = stringContent;
                var httpClient = new HttpClient();
                var response = await httpClient.SendAsync(requestMessage);

                // Same error mapping as GetRequestAsync: a non-success status and deserialization
                // errors both become ApiRequestException.
                response.EnsureSuccessStatusCode();

                result = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
            catch (AuthenticationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ApiRequestException(ex);
            }
            return result;
        }

        private async Task<T> PutRequestAsync<T, U>(string url, U content, string accessToken)
        {
            var result = default(T);

            try
            {
                // Identical to PostRequestAsync apart from using the PUT method.
                var stringContent = new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, k_media_type_value);
                var requestMessage = new HttpRequestMessage(HttpMethod.Put, url);
                requestMessage.Headers.Authorization = new AuthenticationHeaderValue(k_token_type, accessToken);
                requestMessage.Content = stringContent;
                var httpClient = new HttpClient();
                var response = await httpClient.SendAsync(requestMessage);

                response.EnsureSuccessStatusCode();

                result = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
            catch (AuthenticationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ApiRequestException(ex);
            }
            return result;
        }

        private async Task<string> InternalSignInAsync()
        {
            try
            {
                // Set before the interactive call, so the mode switches to sign-in even if the
                // user cancels or the call fails, and later silent requests use the sign-in
                // policy.
                _lastSignMode = SignMode.SignInMode;

                // Prefers the account already cached under the sign-in policy; if there is none,
                // null is passed and the user picks an account.
                var result = await _authenticationClient.AcquireTokenAsync(_apiScopes, GetUserByPolicy(_authenticationClient.Users, _policySignIn), UIBehavior.SelectAccount, string.Empty, null, _authoritySignIn);

                return result.AccessToken;
            }
            catch (MsalUiRequiredException ex)
            {
                // If the user selects the "Forgot your password option, a Microsoft.Identity.Client.MsalServiceException error is thrown with the error code AADB2C90118
                // https://docs.microsoft.com/en-us/azure/active-directory-b2c/active-directory-b2c-reference-policies#linking-to-self-service-password-reset

                if (ex.Message.Contains(k_reset_password_code_error))
                {
                    /* HTTP 400 is returned on Sign In attmept. Reset password! */

                    return (await ResetPasswordAsync(_policySignIn)).AccessToken;
                }
                else
                {
                    // Any other UI-required error is wrapped. This handler must come before the
                    // MsalServiceException handler below because MsalUiRequiredException derives
                    // from it.
                    throw new AuthenticationException(ex);
                }
            }
            catch (MsalServiceException ex)
            {
                // Cancellation is checked before the reset code here, whereas the sign-up/sign-in
                // flow checks them in the opposite order.
                if(ex.ErrorCode == k_authentication_canceled_error)
                {
                    /* User has selected Cancel, sent to AuthenticationCanceledException! */

                    throw new AuthenticationCanceledException();
                }

                // The reset call runs inside a catch block, so its AuthenticationCanceledException
                // or AuthenticationException reaches the caller without passing through the
                // handlers below.
                if (ex.Message.Contains(k_reset_password_code_error))
                {
                    /* HTTP 400 is returned on Sign In attmept. Reset password! */

                    return (await ResetPasswordAsync(_policySignIn)).AccessToken;
                }
                else
                {
                    throw new AuthenticationException(ex);
                }
            }
            catch (Exception ex)
            {
                throw new AuthenticationException(ex);
            }
        }

        private async Task<string> InternalSignUpSignInAsync()
        {
            try
            {
                // Recorded first, so later token requests retry silently under the sign-up/sign-in
                // policy.
                _lastSignMode = SignMode.SignUpSignInMode;

                var result = await _authenticationClient.AcquireTokenAsync(_apiScopes, GetUserByPolicy(_authenticationClient.Users, _policySignUpSignIn), UIBehavior.SelectAccount, string.Empty, null, _authoritySignUpSignIn);

                return result.AccessToken;
            }
            catch (MsalServiceException ex)
            {
                // Reset is checked before cancellation, so a message carrying the reset code
                // starts the reset flow whatever the error code is.
                if (ex.Message.Contains(k_reset_password_code_error))
                {
                    /* HTTP 400 is returned on Sign Up/Sign In attmept. Reset password! */

                    return (await ResetPasswordAsync(_policySignUpSignIn)).AccessToken;
                }
                else
                {
                    if (ex.ErrorCode == k_authentication_canceled_error)
                    {
                        /* User has selected Cancel, sent to AuthenticationCanceledException! */

                        throw new AuthenticationCanceledException();
                    }
                    throw new AuthenticationException(ex);
                }
            }
            catch (Exception ex)
            {
                throw new AuthenticationException(ex);
            }
        }

        /* Public methods */

        public async Task SignInAsync()
        {
            // The token is discarded; the call only signs in, fills the MSAL cache and sets
            // _lastSignMode for later requests.
            await InternalSignInAsync();
        }

        public async Task SignUpSignInAsync()
        {
            // Same as SignInAsync but under the sign-up/sign-in policy, which later token requests
            // then use.
            await InternalSignUpSignInAsync();
        }

        public void SignOut()
        {
            if (_authenticationClient != null)
            {
                // Removes every cached account but leaves _lastSignMode unchanged, so the next API
                // request still uses the same flow's policy.
                if (_authenticationClient.Users.Any())
                {
                    foreach (var user in _authenticationClient.Users)
                    {
                        _authenticationClient.Remove(user);
                    }
                }
            }
        }

        public async Task EditProfileAsync()
        {
            try
            {
                // Runs the profile-edit policy interactively for the user cached under that policy
                // and discards the result. _lastSignMode is not changed, so API calls keep the
                // earlier flow's policy.
                await _authenticationClient.AcquireTokenAsync(_apiScopes, GetUserByPolicy(_authenticationClient.Users, _policyEditProfile), UIBehavior.SelectAccount, string.Empty, null, _authorityEditProfile);
            }
            catch (MsalClientException ex)
            {
                // Unlike the sign-in flows, cancellation here arrives as a plain
                // AuthenticationException.
                throw new AuthenticationException(ex);
            }
            catch (Exception ex)
            {
                throw new AuthenticationException(ex);
            }
        }

        public async Task<T> GetAuthRequestAsync<T>(string url)
        {
            // The token is awaited before the request starts. Token failures therefore arrive as
            // AuthenticationException or AuthenticationCanceledException, and only the HTTP step
            // can raise ApiRequestException.
            return await GetRequestAsync<T>(url, await GetAccessTokenAsync());
        }

        public async Task<T> PostAuthRequestAsync<T, U>(string url, U content)
        {
            // T is the response type and U the request body type; the token is obtained first, as
            // in GetAuthRequestAsync.
            return await PostRequestAsync<T, U>(url, content, await GetAccessTokenAsync());
        }

        public async Task<T> PutAuthRequestAsync<T, U>(string url, U content)
        {
            return await PutRequestAsync<T, U>(url, content, await GetAccessTokenAsync());
        }
    }
}
