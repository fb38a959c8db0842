/*
 * Tests the translator service against a local HttpListener on a free loopback port. SetUp points
 * the static token and translate URLs at the listener and TearDown puts them back, so each test
 * talks only to Serve. Serve answers token requests with a fixed token. It answers translate
 * requests by echoing each text with "en:" in front, or with a 403 carrying _ErrorBody when that
 * is set. The counters and lists Serve fills let the tests check batching, token reuse and
 * headers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using NUnit.Framework;

namespace Ixvetia.Translator.Tests
{
	/// <summary>
	/// Runs the service against a small HTTP listener on 127.0.0.1 that plays the token endpoint and
	/// the translator; the service URLs are pointed at it for the duration of each test.
	/// </summary>
	[TestFixture]
	public class MSTranslatorServiceLocalTest
	{
		private HttpListener _Listener;
		private string _BaseUrl;
		private string _TokenUrl;
		private string _TranslateUrl;
		private readonly List<string> _TranslateRequests = new List<string>();
		private readonly List<string> _Authorizations = new List<string>();
		private int _TokenRequests;
		private string _ErrorBody;

		[SetUp]
		public void StartListener()
		{
			_TranslateRequests.Clear();
			_Authorizations.Clear();
			_TokenRequests = 0;
			_ErrorBody = null;
			// Port 0 lets the system pick a free port; the probe is stopped so that HttpListener
			// can bind that port.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			_BaseUrl = "http://127.0.0.1:" + port + "/";
			_Listener = new HttpListener();
			_Listener.Prefixes.Add(_BaseUrl);
			_Listener.Start();
			Task.Run(() => Serve());

			// The URLs are static, so the originals are kept here for TearDown; without restoring
			// them, later tests would call a closed listener.
			_TokenUrl = MSAzureTokenService.TOKEN_URL;
			_TranslateUrl = MSTranslatorService.TRANSLATE_URL;
			MSAzureTokenService.TOKEN_URL = _BaseUrl + "sts/v1.0/issueToken";
			MSTranslatorService.TRANSLATE_URL = _BaseUrl + "translate?api-version=3.0";
		}

		[TearDown]
		public void StopListener()
		{
			MSAzureTokenService.TOKEN_URL = _TokenUrl;
			MSTranslatorService.TRANSLATE_URL = _TranslateUrl;
			_Listener.Close();
		}

		private void Serve()
		{
			while (_Listener.IsListening)
			{
				HttpListenerContext ctx;
				try
				{
					// GetContext throws once StopListener closes the listener, and returning ends
					// the loop.
					ctx = _Listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				string body;
				using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
				{
					body = reader.ReadToEnd();
				}
				string answer;
				if (ctx.Request.Url.AbsolutePath.EndsWith("issueToken"))
				{
					_TokenRequests++;
					answer = "tok";
				}
				else if (_ErrorBody != null)
				{
					ctx.Response.StatusCode = 403;
					answer = _ErrorBody;
				}
				else
				{
					lock (_TranslateRequests)
					{
						_TranslateRequests.Add(ctx.Request.Url.Query);
						_Authorizations.Add(ctx.Request.Headers["Authorization"]);
					}
					var serializer = new JavaScriptSerializer();
					var texts = serializer.Deserialize<List<Dictionary<string, string>>>(body);
					// The answer holds one object per request text, in request order, each with a
					// translations array holding "en:" plus the text, so the results can be
					// compared in order.
					answer = serializer.Serialize(texts.Select(t => new { translations = new[] { new { text = "en:" + t["Text"] } } }));
				}
				var data = Encoding.UTF8.GetBytes(answer);
				ctx.Response.ContentLength64 = data.Length;
				ctx.Response.OutputStream.Write(data, 0, data.Length);
				ctx.Response.Close();
			}
		}

		[Test]
		public async Task TranslateTextsSendsBatchesOfHundredWithTheTokenAndKeepsTheOrder()
		{
			// 150 texts in batches of a hundred make two translate calls, one of 100 and one of
			// 50, which share one token. Text 3 carries &, < and > to show they come back
			// unchanged.
			var texts = Enumerable.Range(0, 150).Select(i => "Text " + i).ToList();
			texts[3] = "Verkehr & <Infrastruktur>";

			var result = await new MSTranslatorService().TranslateTexts(texts, "de", "en");

			Assert.AreEqual(texts.Select(t => "en:" + t).ToList(), result);
			Assert.AreEqual(2, _TranslateRequests.Count);
			Assert.AreEqual(1, _TokenRequests);
			Assert.That(_Authorizations, Is.All.EqualTo("Bearer tok"));
			Assert.That(_TranslateRequests[0], Does.EndWith("&from=de&to=en"));
		}

		[Test]
		public async Task TranslateTextsWithSameLanguageReturnsTheTextsWithoutACall()
		{
			var texts = new List<string> { "Hallo" };

			// "de " with a trailing space still counts as the same language, so neither a token
			// nor a translate request is sent.
			var result = await new MSTranslatorService().TranslateTexts(texts, "de", "de ");

			Assert.AreEqual(texts, result);
			Assert.AreEqual(0, _TranslateRequests.Count + _TokenRequests);
		}

		[Test]
		public void TranslateTextsFailureCarriesTheServiceMessage()
		{
			// The error body is HTML. The service must take the message text out of it and add its
			// own hint that mentions a free quota.
			_ErrorBody = "<html><p>Message: Insufficient balance, credentials have zero balance</p></html>";

			var ex = Assert.ThrowsAsync<Exception>(() => new MSTranslatorService().TranslateTexts(new List<string> { "Hallo" }, "de", "en"));

			StringAssert.Contains("Insufficient balance, credentials have zero balance", ex.Message);
			StringAssert.Contains("free quota", ex.Message);
		}
	}
}
