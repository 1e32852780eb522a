/*
 * Wraps a WLangage record object: its table name, the name and value of its key column and of its
 * auto-id column, and field values reached by key. Members are forwarded by name through
 * m_LiaisonInstance, and all four key and id members are strings, so ids arrive as text. Fields
 * can be read or written one value at a time through getVal, setVal and Vide. They can also be
 * handled all at once by reading or sending the whole field-value array.
 */
using System;
namespace WL
{

	/// <summary>
	/// Hidden from COM; cDAO_fichierDB.initialiseRecordValDefaut returns instances of this type.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class cDAO_record
	{
		// Déclarations des attributs associés à une instance WLangage
		static cDAO_record()
		{
			// Initialises the context before the public constructor reads m_nContexte.
			K2_HyperfileManagerContexte.InitContexte();
		}
		internal protected WLangage.Runtime.LiaisonInstance m_LiaisonInstance;

		// Constructeurs

		protected internal cDAO_record( WLangage.Runtime.InternalConstructor p)
		{
		}
		/// <summary>
		/// Wraps an existing link without allocating a runtime instance.
		/// </summary>
		protected internal cDAO_record( WLangage.Runtime.LiaisonInstance p)
		{
			m_LiaisonInstance = p;
		}

		// Gestion des membres
		public string nomTable {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomTable");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomTable");
			}
		}
		public string nomRubrikCle {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomRubrikCle");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomRubrikCle");
			}
		}
		/// <summary>
		/// Key value as text; a null result passes through as null.
		/// </summary>
		public string valeurRubrikCle {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("valeurRubrikCle");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("valeurRubrikCle");
			}
		}
		public string nomRubrikIdAuto {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("nomRubrikIdAuto");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("nomRubrikIdAuto");
			}
		}
		public string valeurRubrikIdAuto {
			get	{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance("valeurRubrikIdAuto");
				object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				return (string)Convert.ChangeType(o, typeof(string));
			}
			set {
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance("valeurRubrikIdAuto");
			}
		}

		// Constructeur et destructeur
		public cDAO_record()
		{
			// Allocates a new WLangage instance of the class named cDAO_record.
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_record", this);
		}

		// Déclaration des méthodes
		public string getVal(/*ByRef*/ ref object scle)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// The key is pushed as the only parameter and read back into scle after the call. The
			// value comes back converted to string, whatever its type in the record.
			WLangage.Runtime.LiaisonInstance.AddParam(scle);
			m_LiaisonInstance.AppelMethodeInstance("getVal", 1);
			scle = (object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
			return (string)Convert.ChangeType(o, typeof(string));
		}
		public void setVal(/*ByRef*/ ref object sCle, /*ByRef*/ ref object sVal)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(sCle);
			WLangage.Runtime.LiaisonInstance.AddParam(sVal);
			// Passes 0 because setVal returns nothing, and no returned value is fetched. Both ref
			// arguments are still read back: the key at index 0 and the value at index 1.
			m_LiaisonInstance.AppelMethodeInstance("setVal", 0);
			sCle = (object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			sVal = (object)WLangage.Runtime.LiaisonInstance.pGetParam(1);
		}
		public object renvoyerTableauChampValeur()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// The whole field-value array comes back unconverted, as object.
			m_LiaisonInstance.AppelMethodeInstance("renvoyerTableauChampValeur", 1);
			object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(object));
			return Convert.ChangeType(o, typeof(object));
		}
		public bool Vide(/*ByRef*/ ref object scle)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			WLangage.Runtime.LiaisonInstance.AddParam(scle);
			// Pushes scle and reads it back as getVal does; converting the result to bool throws
			// if the runtime returns null.
			m_LiaisonInstance.AppelMethodeInstance("Vide", 1);
			scle = (object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
			object o = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			return (bool)Convert.ChangeType(o, typeof(bool));
		}
		public void remplaceTableauChampValeur(/*ByRef*/ ref object tAssoChampVal)
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// Sends the array as a single argument, passes 0 since there is no return value, then
			// reads the argument back into tAssoChampVal.
			WLangage.Runtime.LiaisonInstance.AddParam(tAssoChampVal);
			m_LiaisonInstance.AppelMethodeInstance("remplaceTableauChampValeur", 0);
			tAssoChampVal = (object)WLangage.Runtime.LiaisonInstance.pGetParam(0);
		}

	} // Fin cDAO_record
}
