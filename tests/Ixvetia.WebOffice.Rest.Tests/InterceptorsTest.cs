/*
 * Checks the REST client's interceptors against a LocalWebOffice whose answer function plays the
 * server. Each test then inspects the requests the listener recorded, the profile the client wrote
 * to, or the ApiException it threw. Every listener sits in a using block, so its port is freed
 * when the test ends. Api builds a fresh client chain for each call from the profile and the
 * listener's base URL. NewProfile gives a mocked profile whose properties hold what the client
 * stores.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using NUnit.Framework;
using Ixvetia.Shared;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Authentification;
using Ixvetia.WebOffice.Rest.Client;
using Configuration = Ixvetia.WebOffice.Rest.Client.Configuration;

namespace Ixvetia.WebOffice.Rest.Tests
{
    /// <summary>
    /// What every call passes through: the token login on UNAUTHORIZED, the password block, the
    /// server version gate and the error reply.
    /// </summary>
    [TestFixture]
    public class InterceptorsTest
    {
        /// <summary>
        /// The 401 body for a call without REST authorization. It names the relative token endpoint
        /// "oauth2/token", which the answer functions match with EndsWith.
        /// </summary>
        private const string CHALLENGE = "{\"error\":{\"error\":\"UNAUTHORIZED_FOR_REST_API\"},\"authorization_url\":\"oauth2/token\",\"replay_jwt\":\"jwt\"}";

        private static Mock<IConfigurationProfileServiceSettings> NewProfile()
        {
            var profile = new Mock<IConfigurationProfileServiceSettings>();
            profile.SetupAllProperties();
            profile.Setup(p => p.WOAdminPasswordDecrypted).Returns("admin");
            return profile;
        }

        private static WebauthorWmsServicesApi Api(LocalWebOffice webOffice, IConfigurationProfileServiceSettings profile)
        {
            return new WebauthorWmsServicesApi(new Configuration(new ApiClient(profile, webOffice.BaseUrl, 0, 0)));
        }

        [Test]
        public void UnauthorizedGetsATokenAndReplaysTheRequestWithIt()
        {
            var profile = NewProfile();
            // The token endpoint returns bearer token "tok". A request carrying "Bearer tok" in
            // WebOffice-RestApi-Authorization gets an empty 200, and anything else gets the 401
            // challenge. So the first GET fails, the POST fetches the token and the replayed GET
            // succeeds.
            using (var webOffice = new LocalWebOffice(r =>
                       r.Path.EndsWith("oauth2/token") ? new LocalWebOffice.Reply { Body = "{\"access_token\":\"tok\",\"token_type\":\"bearer\"}" }
                       : r.Headers["WebOffice-RestApi-Authorization"] == "Bearer tok" ? new LocalWebOffice.Reply()
                       : new LocalWebOffice.Reply { Status = 401, Body = CHALLENGE }))
            {
                var response = Api(webOffice, profile.Object).CheckAvailabilityWithHttpInfo("wms");

                Assert.AreEqual(200, response.StatusCode);
                Assert.AreEqual("tok", profile.Object.CurrentWebOfficeRestAccessToken);
                // Exactly three requests are expected: one token request and one replay, with no
                // further retry.
                CollectionAssert.AreEqual(new[] { "GET", "POST", "GET" }, webOffice.Requests.Select(r => r.Method));
                // The token request carries Basic credentials in the same header that later
                // carries the bearer token.
                StringAssert.StartsWith("Basic ", webOffice.Requests[1].Headers["WebOffice-RestApi-Authorization"]);
                Assert.IsNotEmpty(webOffice.Requests[2].Headers["Nonce"]);
            }
        }

        [Test]
        public void ARejectedPasswordIsDeniedAndNotSentAgainForAMinute()
        {
            // Every request is answered with 401, and the token endpoint's body "{}" holds no
            // token, so the login fails.
            using (var webOffice = new LocalWebOffice(r => new LocalWebOffice.Reply { Status = 401, Body = r.Path.EndsWith("oauth2/token") ? "{}" : CHALLENGE }))
            {
                var api = Api(webOffice, NewProfile().Object);

                var first = Assert.Throws<ApiException>(() => api.CheckAvailability("wms"));
                var second = Assert.Throws<ApiException>(() => api.CheckAvailability("wms"));

                Assert.AreEqual(AuthentificationInterceptor.ERROR_CONTENT_DENIED, first.ErrorContent);
                Assert.AreEqual(AuthentificationInterceptor.ERROR_CONTENT_DENIED, second.ErrorContent);
                // The second call, made right after the first, is denied without sending the
                // password to the token endpoint again.
                Assert.AreEqual(1, webOffice.Requests.Count(r => r.Path.EndsWith("oauth2/token")));
            }
        }

        /// <summary>
        /// The old server is announced either by its version header or by its build header. Either
        /// one alone must trigger the refusal.
        /// </summary>
        [TestCase("WebOffice-Version", "105.9.0")]
        [TestCase("WebOffice-Build", "20180101-1")]
        public void ATooOldWebOfficeIsRefused(string header, string value)
        {
            using (var webOffice = new LocalWebOffice(r => new LocalWebOffice.Reply { Headers = new Dictionary<string, string> { { header, value } } }))
            {
                // The server answers 200 here, so the failure comes only from the version header.
                // No profile is needed because no authentication takes place.
                var ex = Assert.Throws<ApiException>(() => Api(webOffice, null).CheckAvailability("wms"));

                Assert.AreEqual(500, ex.ErrorCode);
                StringAssert.Contains("VERSION_TOO_OLD", ex.ErrorContent);
            }
        }

        [Test]
        public void AnErrorReplyBecomesAnApiExceptionWithItsCodeAndDescription()
        {
            using (var webOffice = new LocalWebOffice(r => new LocalWebOffice.Reply { Status = 404, Body = "{\"error\":{\"error\":\"NOT_FOUND\",\"error_description\":\"gone\",\"error_code\":404}}" }))
            {
                var ex = Assert.Throws<ApiException>(() => Api(webOffice, null).CheckAvailability("wms"));

                Assert.AreEqual(404, ex.ErrorCode);
                // The sent body has no space after the colon, but the assertion expects one. So
                // ErrorContent holds the error serialised again rather than the raw body.
                StringAssert.Contains("\"error_description\": \"gone\"", ex.ErrorContent);
            }
        }
    }
}
