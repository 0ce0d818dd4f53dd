/*
 * Locates JSON data files under Resources/data beside the app and loads product and test-condition
 * lists from them, falling back to an empty list when reading or parsing fails.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Net.Sockets;
using Newtonsoft.Json;

namespace SoltaVo
{
	public static partial class Q_Functions_org
	{
		//Json保存したいファイルをフルパスで指定
		static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace(@"MonoBundle/", "") + @"/Resources/data/";
		/// <summary>
		/// Despite the .bin names, the loaders read these files as JSON text.
		/// </summary>
		static string _productListBin = _appPath + "product.bin";
		static string _windowWaterSourceListBin = _appPath + "waterSource.bin";
		static string _TestConditionListBin = _appPath + "TestCondition.bin";
		static string _waterTypeListBin = _appPath + "waterType.bin";



		static List<products> loadProductList()
		{
			var fullpath = _appPath + "product.bin";
			try
			{
				return JsonConvert.DeserializeObject<List<products>>(File.ReadAllText(fullpath));
			}

			catch
			{
				// Any exception, such as a missing file or malformed JSON, lands here.
				return new List<products>();
			}


		}
		static List<editCondition> loadConditionList()
		{
			var fullpath = _appPath + "testCondition.bin";
			try
			{
				return JsonConvert.DeserializeObject<List<editCondition>>(File.ReadAllText(fullpath));
			}

			catch
			{
				// Same empty-list fallback as the product loader.
				return new List<editCondition>();
			}


		}

	}

}
