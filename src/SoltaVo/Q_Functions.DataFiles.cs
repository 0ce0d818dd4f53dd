/*
 * Gives the static Q_Functions helpers the data-folder file paths and the JSON loaders for the
 * product and test-condition lists.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace SoltaVo
{
	public static partial class Q_Functions
	{
		/// <summary>
		/// Built the same way as the _appPath fields in the other classes, so they all resolve the
		/// same data folder.
		/// </summary>
		static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";

		static string _productListBin = _appPath + "product.bin";
		static string _windowWaterSourceListBin = _appPath + "waterSource.bin";
		static string _TestConditionListBin = _appPath + "TestCondition.bin";
		static string _waterTypeListBin = _appPath + "waterType.bin";

		/// <summary>
		/// A missing or unreadable file gives an empty list instead of an exception.
		/// </summary>
		static private List<products> loadProductList()
		{
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<List<products>>(File.ReadAllText(_productListBin));
			}
			catch
			{
				return new List<products> { };
			}
		}
		static private List<editCondition> loadConditionList()
		{
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<List<editCondition>>(File.ReadAllText(_TestConditionListBin));
			}
			catch
			{
				return new List<editCondition> { };
			}
		}
	}
}
