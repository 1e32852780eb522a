/*
 * Two wrapper classes mirror objects that live in the WLangage runtime. Each holds a binding
 * handle, and every property get or set and every method call is forwarded to the runtime object
 * by member name rather than kept in .NET fields. The first class carries database-wide permission
 * flags plus a protected connection name; the second carries a smaller set of per-file flags. Both
 * use one shared runtime context, set up by their static constructors before the public
 * constructors allocate runtime objects in it. Callers set flags through the properties, then call
 * the single method, which runs the runtime method of the same name and returns its result as a
 * bool.
 */
namespace WL
{
	// création du type cDAO_DROITS_Base
	[System.Runtime.InteropServices.ComVisible(false)]
	public class cDAO_DROITS_Base
	{
		/// <summary>
		/// Handle to the bound runtime object. Every member below calls through it, so they throw
		/// NullReferenceException while it is null, which is the state the InternalConstructor
		/// overload leaves.
		/// </summary>
		protected internal WLangage.Runtime.LiaisonInstance m_LiaisonInstance;
		/// <summary>
		/// Runs once, before the first instance is created or any static member is used. So
		/// InitContexte has always run before the public constructor reads
		/// K2_HyperfileManagerContexte.m_nContexte.
		/// </summary>
		static cDAO_DROITS_Base()
		{
			K2_HyperfileManagerContexte.InitContexte();
		}
		
		/// <summary>
		/// Allocates nothing and leaves m_LiaisonInstance null; the parameter only selects this
		/// overload. An object built this way cannot use any member until the field is assigned.
		/// </summary>
		protected internal cDAO_DROITS_Base(WLangage.Runtime.InternalConstructor p)
		{
		}
		/// <summary>
		/// Wraps an existing runtime object instead of allocating one. Wrappers built from the same
		/// handle read and write the same members, so a change made through one is seen through the
		/// other.
		/// </summary>
		protected internal cDAO_DROITS_Base(WLangage.Runtime.LiaisonInstance p)
		{
			m_LiaisonInstance = p;
		}
		/// <summary>
		/// Each flag below is a pass-through, not a stored field. Every read and every write makes
		/// its own call into the runtime and nothing is cached, so reading a flag twice costs two
		/// calls and returns whatever the runtime object holds at each moment.
		/// </summary>
		public bool m_bDroitAjout
		{
			get
			{
				// PrepareAppel is static, so its call state is shared by every wrapper instance.
				// Each access starts with it before naming a member; keep it first when adding
				// members.
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				// The member is looked up by this string literal, not by the C# property name. The
				// string must match the runtime member exactly, so renaming the property alone
				// does not change which member is read.
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitAjout");
				// The value is fetched as a separate step after GetMembreInstance, with the
				// expected .NET type passed in.
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				// Convert.ChangeType unboxes the result into a bool. A null result throws
				// InvalidCastException here, because bool cannot hold null.
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				// Setter order: prepare the call, push the new value with AddParam, then name the
				// member with SetMembreInstance. No return value is read, so a setter gives no
				// sign of whether the runtime accepted the value.
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitAjout");
			}
		}
		public bool m_bDroitBlocage
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitBlocage");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitBlocage");
			}
		}
		public bool m_bDroitChangeDroit
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitChangeDroit");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitChangeDroit");
			}
		}
		public bool m_bDroitChangeLiaison
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitChangeLiaison");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitChangeLiaison");
			}
		}
		/// <summary>
		/// Accented names like this one are passed to the runtime exactly as written. Any change to
		/// the spelling or accents of the literal changes which member is named.
		/// </summary>
		public bool m_bDroitChangePropriétaire
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitChangePropriétaire");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitChangePropriétaire");
			}
		}
		public bool m_bDroitConnexion
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitConnexion");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitConnexion");
			}
		}
		public bool m_bDroitConnexionCryptée
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitConnexionCryptée");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitConnexionCryptée");
			}
		}
		public bool m_bDroitCréationFichier
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitCréationFichier");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitCréationFichier");
			}
		}
		public bool m_bDroitDéboguer
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitDéboguer");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitDéboguer");
			}
		}
		public bool m_bDroitExécutionProcédure
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitExécutionProcédure");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitExécutionProcédure");
			}
		}
		public bool m_bDroitGèreDoublon
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitGèreDoublon");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitGèreDoublon");
			}
		}
		public bool m_bDroitGèreIntégrité
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitGèreIntégrité");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitGèreIntégrité");
			}
		}
		public bool m_bDroitGestionProcédure
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitGestionProcédure");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitGestionProcédure");
			}
		}
		public bool m_bDroitGestionTrigger
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitGestionTrigger");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitGestionTrigger");
			}
		}
		/// <summary>
		/// Like every flag here, this only reads or writes the runtime member.
		/// </summary>
		public bool m_bDroitInterditAccèsBaseDeDonnées
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitInterditAccèsBaseDeDonnées");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitInterditAccèsBaseDeDonnées");
			}
		}
		public bool m_bDroitLecture
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitLecture");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitLecture");
			}
		}
		public bool m_bDroitMaintenance
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitMaintenance");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitMaintenance");
			}
		}
		public bool m_bDroitModifAuto
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitModifAuto");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitModifAuto");
			}
		}
		public bool m_bDroitModification
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitModification");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitModification");
			}
		}
		public bool m_bDroitSauvegarde
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitSauvegarde");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitSauvegarde");
			}
		}
		public bool m_bDroitSuppression
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitSuppression");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitSuppression");
			}
		}
		public bool m_bDroitSuppressionBDD
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitSuppressionBDD");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitSuppressionBDD");
			}
		}
		public bool m_bDroitSuppressionFichier
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitSuppressionFichier");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitSuppressionFichier");
			}
		}
		/// <summary>
		/// Protected, so only subclasses can read or set the connection name. It is the only
		/// non-flag member, and only the database-level class has it.
		/// </summary>
		protected string m_sNomConnexion
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_sNomConnexion");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(string));
				// Convert.ChangeType to string passes a null result through as null instead of
				// throwing, so callers may get null rather than an empty string.
				return (string) System.Convert.ChangeType(cppReturnValue, typeof(string));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_sNomConnexion");
			}
		}
		
		/// <summary>
		/// Creates a new runtime object of the class named by the string and binds it to this
		/// wrapper. Each wrapper built this way owns a fresh runtime object, and its flags start at
		/// whatever that runtime class gives them.
		/// </summary>
		public cDAO_DROITS_Base()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// The class-name literal selects the runtime type, and the context number comes from
			// the static setup. The wrapper itself is also passed to AlloueInstance.
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_DROITS_Base", this);
		}
		/// <summary>
		/// Virtual, so a subclass can replace or extend it. The base version runs the runtime
		/// method of the same name on the bound object. Because the setters write straight into
		/// that object, the method sees whatever flag values were stored before the call.
		/// </summary>
		public virtual bool HModifieDroitBaseDeDonnées()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// The method name is a string literal, so a mismatch with the runtime class shows up
			// only when the call runs, not at compile time.
			m_LiaisonInstance.AppelMethodeInstance("HModifieDroitBaseDeDonnées", 1);
			object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			// Converted like the flag getters, so a null result throws InvalidCastException
			// instead of yielding false. Callers must handle an exception as well as a false
			// return.
			return (bool)System.Convert.ChangeType(cppReturnValue, typeof(bool));
		}
	}
	
	/// <summary>
	/// Same binding pattern as cDAO_DROITS_Base, but with its own runtime class name and fewer
	/// flags. It has no connection, debug, procedure, trigger, integrity, backup, file-creation or
	/// database-deletion flags, and no connection name. The two classes share no base type, so one
	/// cannot be passed where the other is expected.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class cDAO_DROITS_Fichier
	{
		/// <summary>
		/// A separate handle from the database-level class. It is left null by the
		/// InternalConstructor overload in the same way.
		/// </summary>
		protected internal WLangage.Runtime.LiaisonInstance m_LiaisonInstance;
		/// <summary>
		/// Calls the same InitContexte as the database-level class, so both classes allocate in one
		/// shared context whichever of them is used first.
		/// </summary>
		static cDAO_DROITS_Fichier()
		{
			K2_HyperfileManagerContexte.InitContexte();
		}
		
		/// <summary>
		/// Allocates nothing; m_LiaisonInstance stays null until assigned, and member access fails
		/// until then.
		/// </summary>
		protected internal cDAO_DROITS_Fichier(WLangage.Runtime.InternalConstructor p)
		{
		}
		/// <summary>
		/// Wraps an existing handle. Nothing here checks which runtime class that handle belongs
		/// to.
		/// </summary>
		protected internal cDAO_DROITS_Fichier(WLangage.Runtime.LiaisonInstance p)
		{
			m_LiaisonInstance = p;
		}
		/// <summary>
		/// The names match those of the database-level flags, but each call reaches the member of
		/// the object this wrapper is bound to. A freshly allocated file-level object does not
		/// share values with a database-level one.
		/// </summary>
		public bool m_bDroitAjout
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitAjout");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitAjout");
			}
		}
		public bool m_bDroitBlocage
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitBlocage");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitBlocage");
			}
		}
		public bool m_bDroitChangeDroit
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitChangeDroit");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitChangeDroit");
			}
		}
		public bool m_bDroitChangeLiaison
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitChangeLiaison");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitChangeLiaison");
			}
		}
		public bool m_bDroitChangePropriétaire
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitChangePropriétaire");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitChangePropriétaire");
			}
		}
		/// <summary>
		/// Present in both classes with the same literal, so both runtime classes must declare a
		/// member spelled exactly this way.
		/// </summary>
		public bool m_bDroitGèreDoublon
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitGèreDoublon");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitGèreDoublon");
			}
		}
		public bool m_bDroitLecture
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitLecture");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitLecture");
			}
		}
		public bool m_bDroitMaintenance
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitMaintenance");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitMaintenance");
			}
		}
		public bool m_bDroitModifAuto
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitModifAuto");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitModifAuto");
			}
		}
		public bool m_bDroitModification
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitModification");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitModification");
			}
		}
		public bool m_bDroitSuppression
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitSuppression");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitSuppression");
			}
		}
		/// <summary>
		/// Last flag of the file-level set. Adding a flag means adding both the property and a
		/// member of the same name in the runtime class.
		/// </summary>
		public bool m_bDroitSuppressionFichier
		{
			get
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				m_LiaisonInstance.GetMembreInstance(@"m_bDroitSuppressionFichier");
				object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
				return (bool) System.Convert.ChangeType(cppReturnValue, typeof(bool));
			}
			set
			{
				WLangage.Runtime.LiaisonInstance.PrepareAppel();
				WLangage.Runtime.LiaisonInstance.AddParam(value);
				m_LiaisonInstance.SetMembreInstance(@"m_bDroitSuppressionFichier");
			}
		}
		
		/// <summary>
		/// Allocates a file-level runtime object in the shared context. The class-name literal is
		/// what makes this wrapper bind to a different runtime type from the database-level one.
		/// </summary>
		public cDAO_DROITS_Fichier()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// If the literal names a class the runtime does not know, the failure comes from
			// AlloueInstance at construction time, before any flag is touched.
			m_LiaisonInstance = WLangage.Runtime.LiaisonInstance.AlloueInstance(K2_HyperfileManagerContexte.m_nContexte, "cDAO_DROITS_Fichier", this);
		}
		/// <summary>
		/// Virtual like its database-level counterpart. It runs the runtime method of this name on
		/// the bound file-level object, so set the flags through the properties before calling it.
		/// </summary>
		public virtual bool HModifieDroitFichier()
		{
			WLangage.Runtime.LiaisonInstance.PrepareAppel();
			// Same call shape as HModifieDroitBaseDeDonnées, passing the same second argument. The
			// method-name literal is checked only when the call runs.
			m_LiaisonInstance.AppelMethodeInstance("HModifieDroitFichier", 1);
			object cppReturnValue = WLangage.Runtime.LiaisonInstance.pGetReturnedValue(typeof(bool));
			// A null result throws from Convert.ChangeType rather than returning false, so a
			// caller testing only the bool will not catch that case.
			return (bool)System.Convert.ChangeType(cppReturnValue, typeof(bool));
		}
	}
}
