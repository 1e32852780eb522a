/*
 * Base implementation of the data manager contract that each backend subclasses. It holds the
 * connection settings and one accessor per entity, and gives empty or fixed-result defaults for
 * lifecycle steps such as Init, CreateDatabase, UpgradeDatabase and CheckIntegrity, so a backend
 * overrides only what it supports. IsNewVersion compares dotted version strings.
 */
using ElneTro.Common;
using ElneTro.Data.DAO;
using ElneTro.Data.Error;
using ElneTro.Data.Query;
using System;
using System.Reflection.Metadata.Ecma335;
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Security.Cryptography;
using System.Text.Json;
using static System.Net.Mime.MediaTypeNames;

namespace ElneTro.Data
{
	public class ADataManager : IDataManager
	{
		public ADataManager() { }

		public string ApplicationVersion { get; set; }
		public string ConnectionString { get; set; }
		public bool DataDemo { get; set; } = false;
		public IParams Params { get; set; }
		public ICart Cart { get; set; }
		public ICategory Category { get; set; }
		public IProduct Product { get; set; }
		public ICustom Custom { get; set; }
		public ICustomValue CustomValue { get; set; }
		public ILang Lang { get; set; }
		public ILicense License { get; set; }
		public ILock Lock { get; set; }
		public IMenu Menu { get; set; }
		public IMenuProduct MenuProduct { get; set; }
		public IAllergen Allergen { get; set; }
		public IRepository Repository { get; set; }
		public IGroupedProduct GroupedProduct { get; set; }


		/// <summary>
		/// Every table name, base tables first, then link and version tables; a new array is built
		/// on each read, so a caller can change its copy without affecting anyone else.
		/// </summary>
		protected string[] Tables
		{
			get
			{
				var tables = new string[] {
					"Allergen",
					"Cart",
					"Category",
					"Custom",
					"CustomValue",
					"DatabaseHistory",
					"Lang",
					"License",
					"Lock",
					"Params",
					"Product",

					"CustomProduct",
					"LinkedProduct",
					"Menu",
					"MenuProduct",
					"ProductAllergen",
					"ProductCategory",
					"ReplacementProduct",
					"SuggestionProduct",
					"GroupedProduct",
					"DatabaseVersion",
				};
				return tables;
			}
		}

		public virtual void Init()
		{

		}

		public virtual bool CreateDatabase()
		{
			// By default no database is reported as created.
			return false;
		}

		public virtual string GetDatabaseVersion()
		{
			return string.Empty;
		}

		public virtual void UpdateVersion(bool isNew)
		{

		}

		public virtual void UpgradeDatabase()
		{
		}

		public virtual bool DatabaseExist()
		{
			// By default the database is assumed to exist, so nothing here leads to creation.
			return true;
		}


		#region IMPORT

		public virtual void ImportData() { }

		#endregion

		public virtual void LoadDemo() { }

		#region Statics

		/// <summary>
		/// Returns true only when newVersion is strictly higher, comparing each part as a number:
		/// "1.2" against "1.10" compares 2 &lt; 10 and returns true. Equal versions return false,
		/// and strings that Version cannot parse throw.
		/// </summary>
		public static bool IsNewVersion(string currentVersion, string newVersion)
		{
			var current = new Version(currentVersion);
			var v = new Version(newVersion);
			if (current.CompareTo(v) < 0) { return true; }
			return false;
		}
		#endregion

		public virtual void CheckIntegrity()
		{

		}

	}
}
