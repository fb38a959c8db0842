using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security;
using System.Web;
using System.Web.Script.Serialization;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Translator
{
  /// <summary>
  ///  Translationservice from MS
  ///  does use the global Tokenservice of MS (MSAzureTokenService)
  /// </summary>
  public class MSTranslatorService : ITranslateService
  {
    private static ILog _Logger = new DefaultLoggerAdapter<MSTranslatorService>();


    public static readonly string COGNITIVE_SERVICES_KEY = "<cognitive-services-key>";
    public static readonly string SERVICE_URL = "https://api.cognitive.microsofttranslator.com/{0}?api-version=3.0";

    public static string DETECT_URL = string.Format(SERVICE_URL, @"Detect");
    public static string TRANSLATE_URL = string.Format(SERVICE_URL, @"translate");

    private DateTime? _LastTokenGenerated;
    private string _Token;
    

    /// <summary>
    ///  Uses Microsoft Azure detection service to detect the language
    /// </summary>
    /// <param name="inputToTranslate"></param>
    /// <returns></returns>
    public async System.Threading.Tasks.Task<string> DetectLanguage(string inputToTranslate)
    {
      // This first call only refreshes the cached token; the header below asks for it again and
      // gets the cached value.
      await GetToken();

      var httpWebRequest = (HttpWebRequest)WebRequest.Create(string.Format("{0}", DETECT_URL));
      httpWebRequest.UseDefaultCredentials = true;
      httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
      httpWebRequest.Headers.Add(@"Authorization", await GetToken());
      httpWebRequest.ContentType = "application/json; charset=utf-8";
      httpWebRequest.Method = "POST";
      WebResponse response = null;

      LogProxy(httpWebRequest?.Proxy, httpWebRequest?.RequestUri);

      try
      {
        var serializer = new JavaScriptSerializer();
        string jsonInputString = serializer.Serialize(inputToTranslate);
        // The input is JSON-serialized on its own so quotes and backslashes are escaped before
        // being placed in the request array.
        string requestBody = "[{ \"Text\": " + jsonInputString + " }]";
        byte[] data = System.Text.Encoding.UTF8.GetBytes(requestBody);
        httpWebRequest.ContentLength = data.Length;
        using (var tStream = httpWebRequest.GetRequestStream())
        {
          tStream.Write(data, 0, data.Length);
        }

        response = httpWebRequest.GetResponse();
        using (var streamReader = response.GetResponseStream())
        {
          var json = new System.IO.StreamReader(streamReader, System.Text.Encoding.GetEncoding("utf-8")).ReadToEnd();

          dynamic respObject = serializer.DeserializeObject(json);
          // Only a detection score above 0.5 counts; otherwise null is returned and the caller
          // must handle an undetected language. An empty response array throws on index 0.
          if (respObject[0] != null && respObject[0]["score"] > .5m)
          {
            return (respObject[0]["language"]);
          }
          return null;
        }
      }
      catch
      {
        throw;
      }                
      finally
      {
        if (response != null)
        {
          response.Close();
          response = null;
        }

      }
    }

    /// <summary>
    ///  Translate a List of texts and splits it into packages of max 100 

    ///  texts to support plurals: the index in first texts list
    ///  will feed the index of the second translated list
    ///  Null entries are not translated
    /// </summary>
    /// <param name="texts"></param>
    /// <returns></returns>
    public async System.Threading.Tasks.Task<List<string>> TranslateTexts(List<string> texts, string from, string to)
    {
      List<string> translatedTexts = new List<string>();

      var words = SplitTextArray(texts.ToArray());

      foreach (var w in words)
      {
        // A null batch result aborts the whole call and returns null, discarding batches already
        // translated.
        var res = await TranslateTextsIntern(w, from, to);
        if (res == null)
          return null;
        foreach (var r in res)
        {
          translatedTexts.Add(r);
        }
      }

      return translatedTexts;
    }

    internal List<List<string>> SplitTextArray(string[] lWords)
    {
      List<List<string>> words = new List<List<string>>();

      var currentSplit = new List<string>();
      var splitTextLengthCount = 0;
      // A null entry in lWords counts with a length of 0.
      foreach (var w in lWords)
      {
        // 2000 is actually a max, but Microsoft has a max Textlength of 10.000 
        // we take it conservative and use 2500 (instead of 2000)
        // since response is smaller as expected 
        // (I guess json/https are not used 100% and some system overhead is still not
        // calculated in count-chars). 
        // Counting is an estimate to be when writing block and anyway used in additon
        // with max-batch-size

        if (currentSplit.Count >= 2000 
          || ((splitTextLengthCount + (w?.Length ?? 0) > 2500)
            && splitTextLengthCount > 0))
        {
          words.Add(currentSplit);
          currentSplit = new List<string>();
          splitTextLengthCount = 0;
        }

        currentSplit.Add(w);
        splitTextLengthCount += (w?.Length ?? 0);
      }
      if (currentSplit.Count>0)
        words.Add(currentSplit);
      return words;
    }
    /// <summary>
    ///  Translate a List of texts and splits it into packages of max 100 
    ///  inhibits if called translate-texts may split it into packages of max 2000 entries
    ///  texts to support plurals: the index in first texts list
    ///  will feed the index of the second translated list
    ///  Null entries are not translated
    /// </summary>
    /// <param name="texts"></param>
    /// <returns></returns>
    async System.Threading.Tasks.Task<List<string>> TranslateTextsIntern(List<string> texts, string from, string to)
    {
      // split big words lists into lists smaller than 100 words

      var input = texts.ToList();
      List<string> results = new List<string>();

      // Loops over 100-entry chunks in order; results are appended in the same order, so output
      // index i matches input index i. On an empty list the loop does not run and an empty list is
      // returned.
      while (!CollectionHelper.IsEmpty(input))
      {
        // Translate100TextsIntern returns null after a WebException is processed; AddRange would
        // then throw, though ProcessWebException always throws first, so null is not expected
        // here.
        results.AddRange(await Translate100TextsIntern(input.Take(100).ToList(), from, to));
        input = input.Skip(100).ToList();
      }

      return results;
    }
    // max 2000 
    // max 10000 Zeichen (hmm, whate about non western chars!)
    // text is not empty
    async System.Threading.Tasks.Task<List<string>> Translate100TextsIntern(List<string> texts, string from, string to)
    {
      // necessary since Microsoft does not detect when "" <=> null should be used - therefore we deliver
      // fix values but have to remove
      // DO NOT MODIFY THIS !!! BUT: texts is escaped in the return value !!!  
      // OTHERWISE ' would be returned and never unescaped!
      if (from.Trim().Equals(to.Trim()))      
        return texts.ToList();


      var serializer = new JavaScriptSerializer();

      // need to escape since otherwise <sometags> and other chars will mess JSON up (<sometags> will be missing)
      // (" or \should usually be handled by toJSON of serializer)
      // it's ok, since there is no risk that texts is reused "escaped" elswhere

      texts = texts.Select(t => SecurityElement.Escape(t)).ToList();      

      var lTextsToTranslate = texts.Select(t => new { Text = t }).ToArray();
      var requestBody = serializer.Serialize(lTextsToTranslate);

      var lTranslation = new List<string>();


      WebResponse response = null;
      try
      {
        var url = TRANSLATE_URL + @"&from=" + from + @"&to=" + to;
        var request = (HttpWebRequest)WebRequest.Create((url));

        request.UseDefaultCredentials = true;
        request.Credentials = CredentialCache.DefaultCredentials;
        LogProxy(request?.Proxy, request?.RequestUri, url);
        request.Headers.Add(@"Authorization", await GetToken());

        request.ContentType = "application/json; charset=utf-8";
        request.Headers.Add("X-ClientTraceId", Guid.NewGuid().ToString());
        request.Method = "POST";

        using (var stream = request.GetRequestStream())
        {
          byte[] data = System.Text.Encoding.UTF8.GetBytes(requestBody);
          stream.Write(data, 0, data.Length);
        }

        response = request.GetResponse();
        using (var stream = response.GetResponseStream())
        using (System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8))
        {
          string result = reader.ReadToEnd();

          dynamic respObject = serializer.DeserializeObject(result);
          var i = 0;
          
          // The response holds one element per request entry in the same order; i keeps the
          // fallback aligned with the entry at that position.
          foreach (var tObj in respObject)
          {
            dynamic translationObj = tObj["translations"];
            try 
            {
              // If an entry has no usable translation, the (escaped) input text at the same index
              // is kept, so the list length always matches the response length.
              lTranslation.Add(HttpUtility.HtmlDecode(translationObj[0]["text"]));
            }
            catch (Exception)
            {
              lTranslation.Add(texts[i]);
            }
            i++;
          }
        }
      }
      catch (WebException ex)
      {
        // ProcessWebException always throws, so the "return null" below is not reached.
        ProcessWebException(ex);
        return null;
      }
      catch
      {
        throw;
      }
      finally
      {
        if (response != null)
        {
          response.Close();
          response = null;
        }

      }
      return lTranslation;
    }

    /// <summary>
    ///  Process rhe web exception by creating the exception with details
    /// </summary>
    private void ProcessWebException(WebException e)
    {
      var strResponse = string.Empty;
      string msg = string.Empty;
      using (var response = (HttpWebResponse)e.Response)
      {
        // Without a response body (e.g. a connection failure) no details can be read, so a generic
        // exception is thrown.
        if (response == null)
          throw new Exception(string.Format("{0}: Unknown translation exception - Empty response in ProcessWeb", GetType()));

        using (var stream2 = response.GetResponseStream())
        using (System.IO.StreamReader reader = new System.IO.StreamReader(stream2, System.Text.Encoding.ASCII))
        {
          strResponse = reader.ReadToEnd();
          var from = "<p>message:";
          var lower = strResponse.ToLower();
          var iStart = lower.IndexOf(from);
          // Extracts the text between "<p>message:" and the next "</p>"; the search runs on a
          // lowercased copy and the indices are applied to the original, which lines up because
          // ToLower keeps the length here.
          if (iStart > 0)
          {
            var iStop = lower.IndexOf("</p>", iStart + 1);
            if (iStop > 0)
            {
              msg = strResponse.Substring(iStart + from.Length, iStop - iStart - from.Length);
            }
          }
          // Adds a hint when the service reports a zero-balance credentials error.
          if (lower.Contains("credentials") && lower.Contains("zero") &&
              lower.Contains("balance"))
          {
            msg += Environment.NewLine + "Maybe the monthly free quota of the translation service is used up.";
          }
        }
      }
      // Always throws, carrying the web status, the exception message and any extracted service
      // message.
      throw new Exception(string.Format("{0}: Translation exception:\n{1}\n{2}\n{3}", GetType(), e.Status, e.Message, msg.Trim()));
    }

    internal static void LogProxy(IWebProxy proxy, Uri requestUri, string url = null)
    {
      // Logging failures are swallowed so that proxy lookup never stops a service call.
      try
      {
        if (proxy != null)
        {
          _Logger.Debug("Calling MS translator sevice " + (url==null?"":("("+url+")")) + ". Proxy for azure call: " + proxy.GetProxy(requestUri)?.AbsoluteUri);
        }
        else
        {
          _Logger.Debug("Calling MS translator sevice " + (url==null?"":("("+url+")")) + ". Proxy is null; No proxy will be used");
        }
      }
      catch (Exception e)
      {
        _Logger.Debug("LogProxy(): " + e.Message);
      }
    }

    // access to the global ms token-requestor - expiration handling & consistency handling ...    
    public async System.Threading.Tasks.Task<string> GetToken()
    {
      // The token is reused for at most 5 minutes after it was fetched; an empty token or missing
      // timestamp forces a new fetch.
      if (String.IsNullOrEmpty(_Token) || !_LastTokenGenerated.HasValue || (_LastTokenGenerated.Value.AddMinutes(5) < DateTime.Now))
      {
        // Not synchronized: concurrent callers may each fetch a token, and the last one written
        // wins.
        _Token = await new MSAzureTokenService().GetBearerAccessTokenAsync();
        // The timestamp is only set on success, so an empty token is fetched again on the next
        // call.
        if (!string.IsNullOrEmpty(_Token))
          _LastTokenGenerated = DateTime.Now;
        return _Token;
      }
      return _Token;
    }

  }
}
