/*
 * Tests how MSTranslatorService.SplitTextArray groups an array of strings, checking only how many
 * groups come back. The second and third tests pin a length boundary that changes the expected
 * count from one group to two.
 */
using System.Collections.Generic;
using NUnit.Framework;
using Ixvetia.Translator;

namespace Ixvetia.Test.TranslateService
{
	[TestFixture]
	public class MSTranslatorServiceUTest
	{
		[Test]
		public void TestSplitTextArray()
		{
			var service = new MSTranslatorService();
			var list = new List<string>();
			list.Add("test");
			var result = service.SplitTextArray(list.ToArray());
			Assert.AreEqual(1, result.Count);
		}

		[Test]
		public void TestSplitTextArrayTooLong()
		{
			var service = new MSTranslatorService();

			var list = new List<string>();
			list.Add("test");
			var temp = "";
			// 2493 characters is one more than the next test uses, which flips the expected result
			// from one group to two.
			for (var i = 0; i < 2493; i++)
			{
				temp += "A";
			}
			list.Add(temp);
			list.Add("test");
			var result = service.SplitTextArray(list.ToArray());
			Assert.AreEqual(2, result.Count);
		}
		[Test]
		public void TestSplitTextArrayNotTooLong()
		{
			var service = new MSTranslatorService();

			var list = new List<string>();
			list.Add("test");
			var temp = "";
			for (var i = 0; i < 2492; i++)
			{
				temp += "A";
			}
			list.Add("test");
			list.Add(temp);
			var result = service.SplitTextArray(list.ToArray());
			Assert.AreEqual(1, result.Count);
		}
	}
}
