/*
 * Sends a query-string password and a JSON password through the logger adapters. It then reads the
 * rendered messages back from a log4net MemoryAppender to check that both values come out as ***.
 */
using System.Linq;
using Ixvetia.Shared.LoggerAdapter;
using log4net;
using log4net.Appender;
using log4net.Config;
using NUnit.Framework;

namespace Ixvetia.Shared.Tests
{
    [TestFixture]
    public class DefaultLoggerAdapterTests
    {
        /// <summary>
        /// The logger every part uses writes a password value masked, whatever form it has.
        /// </summary>
        [Test]
        public void PasswordValuesAreMaskedBeforeTheyAreLogged()
        {
            var appender = new MemoryAppender();
            // Attaches the memory appender to the log4net repository of the adapter's assembly.
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(DefaultLoggerAdapter).Assembly), appender);

            new DefaultLoggerAdapter<DefaultLoggerAdapterTests>().Info("GET http://127.0.0.1/bribero?client=webauthor&password=geheim1&x=1");
            new DefaultLoggerAdapter("json").ErrorFormat("body {0}", "{\"password\": \"geheim2\"}");

            string[] logged = appender.GetEvents().Select(e => e.RenderedMessage).ToArray();
            Assert.AreEqual("GET http://127.0.0.1/bribero?client=webauthor&password=***&x=1", logged[0]);
            // In the JSON form, the quotes around the value are masked along with it.
            Assert.AreEqual("body {\"password\": ***}", logged[1]);
        }
    }
}
