using System;
using log4net;

namespace bralemex.UserMgmt
{
	/// <summary>
	///  This class/object represents the GeoExtentFilter,e.g. spatial filter.
	/// </summary>
	public class GeoExtentFilter : GeoFilter, IGeoExtentFilter
	{
		/// <summary>
		/// Log4NetLogger
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		internal static string LDAPObjectClass = "umExtentFilter";
		internal static string umMinX = "umMinX";
		internal static string umMaxX = "umMaxX";
		internal static string umMinY = "umMinY";
		internal static string umMaxY = "umMaxY";
		internal static string sqlMinX = "MINX";
		internal static string sqlMaxX = "MAXX";
		internal static string sqlMinY = "MINY";
		internal static string sqlMaxY = "MAXY";

		/// <summary>
		/// Member of MinX
		/// </summary>
		private double dblMinX;
		/// <summary>
		/// Member of MinY
		/// </summary>
		private double dblMinY;
		/// <summary>
		/// Member of MaxX
		/// </summary>
		private double dblMaxX;
		/// <summary>
		/// Member of MaxY
		/// </summary>
		private double dblMaxY;
		/// <summary>
		/// Member of Original MinX
		/// </summary>
		private double dblMinXOrig;			// for check if a save is necessary
		/// <summary>
		/// Member of Original MinY
		/// </summary>
		private double dblMinYOrig;		// for check if a save is necessary
		/// <summary>
		/// Member of Original MaxX
		/// </summary>
		private double dblMaxXOrig;			// for check if a save is necessary
		/// <summary>
		/// Member of Original MaxY
		/// </summary>
		private double dblMaxYOrig;		// for check if a save is necessary

		#region GeoExtentFilter-General
		/// <summary>
		///  Returns the Definition of the given GeoFilter-Type.
		/// </summary>
		public override GeoFilterType FilterType
		{
			get 
			{
				return GeoFilterType.ExtentFilter;
			}
		}

		/// <summary>
		/// Constructor of GeoExtentFilter called for new created objects
		/// </summary>
		/// <param name="pUserMgmt">Reference to the user management</param>
		/// <param name="pName">Name of the Extent-Filter</param>
		/// <remarks>Exceptions: NullReferenceException -> pGeoUserMgmt and pName</remarks>
		internal GeoExtentFilter(GeoUserMgmt pUserMgmt, string pName)
		{
			if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
			if (pUserMgmt == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");
			if (pName == null) throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
			if (pName.Equals("")) throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
			
			// Initiated is set before the fields are filled so the object is in a known state
			// while the constructor is still populating it.
			State = GeoObject.GeoObjectState.Initiated;
			mUserMgmt = pUserMgmt;
			strGUID = GeoObject.NewGUID();
			strName = pName;

			// The state is marked Changed so that the DBWrite call below writes the new filter to
			// the database at once; a new filter therefore exists in storage as soon as it is
			// constructed.
			State = GeoObject.GeoObjectState.Changed ;
			// The extent values are still at their default of zero here, so the stored row starts
			// with a zero extent until the coordinates are set.
			DBWrite();
			if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
		}

		/// <summary>
		/// Constructor of GeoExtentFilter called for loaded objects
		/// </summary>
		/// <param name="pUserMgmt">Reference to the user management</param>
		/// <param name="pGUID">GUID of the Extent-Filter</param>
		/// <param name="pName">Name of the Extent-Filter</param>
		/// <param name="pMinX">MinX-Value</param>
		/// <param name="pMaxX">MaxX-Value</param>
		/// <param name="pMinY">MinY-Value</param>
		/// <param name="pMaxY">MaxY-Value</param>
		/// <remarks>Exceptions: NullReferenceException -> pGeoUserMgmt</remarks>
		internal GeoExtentFilter(GeoUserMgmt pUserMgmt, string pGUID, string pName, double pMinX, double pMaxX, double pMinY, double pMaxY)
		{
			if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
			if (pUserMgmt == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");

			// The loaded constructor does not check the GUID or the name, because the values are
			// taken to come from existing stored data.
			State = GeoObject.GeoObjectState.Initiated;
			mUserMgmt = pUserMgmt;
			strGUID = pGUID;
			strName = pName;
			// Every Orig field is set to the loaded value so that IsSaveNecessary sees no change
			// until a property is actually modified.
			strNameOrig = pName;
			dblMinX = pMinX;
			dblMinXOrig = pMinX;
			dblMaxX = pMaxX;
			dblMaxXOrig = pMaxX;
			dblMinY = pMinY; 
			dblMinYOrig = pMinY;
			dblMaxY = pMaxY;
			dblMaxYOrig = pMaxY;

			// Loaded is set last and DBWrite is not called, so loading a filter never writes it
			// back to the database.
			State = GeoObject.GeoObjectState.Loaded ;
			if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
		}
		#endregion

		#region GeoExtentFilter-Properties
		/// <summary>
		/// Get/Set MinX of GeoExtentFilter
		/// </summary>
		public double MinX
		{
			get{return dblMinX;}
			set
			{
				// Only a real change of value writes to the database, so setting the same value
				// again causes no save.
				if (dblMinX != value) 
				{
					dblMinX = value;
					State = GeoObject.GeoObjectState.Changed;
					// Each coordinate is saved on its own, so a change to one bound is stored at
					// once without waiting for the others.
					DBWrite();
				}
			}
		}
		/// <summary>
		/// Get/Set MinY of GeoExtentFilter
		/// </summary>
		public double MinY
		{
			get{return dblMinY;}
			set
			{
				if (dblMinY != value) 
				{
					dblMinY = value;
					State = GeoObject.GeoObjectState.Changed;
					DBWrite();
				}
			}
		}
		/// <summary>
		/// Get/Set MaxX of GeoExtentFilter
		/// </summary>
		public double MaxX
		{
			get{return dblMaxX;}
			set
			{
				if (dblMaxX != value) 
				{
					dblMaxX = value;
					State = GeoObject.GeoObjectState.Changed;
					DBWrite();
				}
			}
		}
		/// <summary>
		/// Get/Set MaxY of GeoExtentFilter
		/// </summary>
		public double MaxY
		{
			get{return dblMaxY;}
			set
			{
				if (dblMaxY != value) 
				{
					dblMaxY = value;
					State = GeoObject.GeoObjectState.Changed;
					DBWrite();
				}
			}
		}


		/// <summary>
		/// Get Orig-MinX of GeoExtentFilter
		/// </summary>
		internal double MinXOrig
		{
			get{return dblMinXOrig;}
		}

		/// <summary>
		/// Get Orig-MinY of GeoExtentFilter
		/// </summary>
		internal double MinYOrig
		{
			get{return dblMinYOrig;}
		}

		/// <summary>
		/// Get Orig-MaxX of GeoExtentFilter
		/// </summary>
		internal double MaxXOrig
		{
			get{return dblMaxXOrig;}
		}

		/// <summary>
		/// Get Orig-MaxY of GeoExtentFilter
		/// </summary>
		internal double MaxYOrig
		{
			get{return dblMaxYOrig;}
		}
		#endregion

		#region GeoExtentFilter-Methods
		/// <summary>
		/// Sets the Extent of a spatial filter.
		/// </summary>
		/// <param name="MinX">minimum x-value</param>
		/// <param name="MinY">minimum y-value</param>
		/// <param name="MaxX">maximum x-value</param>
		/// <param name="MaxY">maximum y-value</param>
		public void SetExtent(double MinX, double MinY, double MaxX, double MaxY)
		{
			if (logger.IsInfoEnabled)	logger.Info("Start SetExtent");
			// Each assignment goes through its property setter, so a full SetExtent can cause up
			// to four separate saves, one for each bound that changes. The order and pairing of
			// the bounds are not checked against each other.
			this.MinX	= MinX;
			this.MaxX	= MaxX;
			this.MinY	= MinY;
			this.MaxY	= MaxY;
			if (logger.IsInfoEnabled)	logger.Info("End SetExtent");
		}

		/// <summary>
		/// Saves modifications of the GeoExtentFilter in the Database
		/// </summary>
		internal override bool DBWrite()
		{
			if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
			// When nothing differs from the Orig values, no save happens and the method still
			// returns true.
			if (IsSaveNecessary == true)
			{
				if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
				mUserMgmt.GeoConnector.Save(this);
				// The Orig values are updated only after Save returns, so if Save throws the
				// object keeps its change and the next write tries it again.
				dblMinXOrig = dblMinX;
				dblMinYOrig = dblMinY;
				dblMaxXOrig = dblMaxX;
				dblMaxYOrig = dblMaxY;
				strNameOrig = strName;

				// Saved replaces Changed only after the database write has succeeded.
				State = GeoObject.GeoObjectState.Saved;	
				if (logger.IsInfoEnabled) logger.Info("End DBWrite.Save");
			}
			return true;
		}

		/// <summary>
		/// Validation of Database-Ids
		/// </summary>
		internal bool DBValidate()
		{
			if (logger.IsInfoEnabled) logger.Info("Start DBValidate");
			bool bCheck = true;

			// Check for Duplicate Names
			GeoFilter[] pFilter = mUserMgmt.FindFilters_Internal(strName,0);
			for (int i = 0; i < pFilter.Length; i++)
			{
				if (pFilter[i].GUID != this.GUID)
				{
					// When the name contains wildcards the lookup may return other names that
					// merely match the pattern, so only an exact name match is a conflict in that
					// case.
					if (GeoObject.ContainsWildCards(strName)) 
					{
						if (strName.Equals(pFilter[i].Name)) throw new GeoException(GeoException.F_DUPLICATE_NAME_FOUND, strName);
					}
					else
					{
						// Without wildcards any other filter the lookup returns already has the
						// same name, so it is rejected straight away.
						throw new GeoException(GeoException.F_DUPLICATE_NAME_FOUND, strName);
					}
				}
			}
			if (logger.IsInfoEnabled) logger.Info("End DBValidate");

			// The method returns true whenever it does not throw; a duplicate name is reported
			// only through the exception.
			return bCheck;
		}

		/// <summary>
		/// Deletes the actual GeoExtentFilter in the Database
		/// </summary>
		public override void Delete()
		{
			try
			{
				// The connection is opened before the internal delete and is always closed in the
				// finally block, even when a consistency check throws.
				mUserMgmt.CheckDBConnection();
				Delete_Internal();
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
	
		/// <summary>
		/// Deletes the actual GeoExtentFilter in the Database
		/// </summary>
		internal override void Delete_Internal()
		{
			if (logger.IsInfoEnabled) logger.Info("Start Delete");
			if (logger.IsDebugEnabled) logger.Debug("Start Check for Consistency - ProjectConfiguration");
			// Empty strings are passed for the other criteria so that the search matches only on
			// this filter's GUID.
			GeoProjectConfiguration[] pProjectConfigFromFilter = mUserMgmt.FindProjectConfiguration_Internal("", strGUID,"","");
			// Deletion is refused while any project configuration still uses this filter. The
			// message gives the number of such configurations and names only the first one.
			if (pProjectConfigFromFilter.Length != 0)  throw new GeoException(GeoException.F_DELETE_CONSISTENCY_ERROR_PC,System.Convert.ToString(pProjectConfigFromFilter.Length),pProjectConfigFromFilter[0].DisplayName(true),pProjectConfigFromFilter[0].GUID);
			if (logger.IsDebugEnabled) logger.Debug("End Check for Consistency - ProjectConfiguration");
			if (logger.IsDebugEnabled) logger.Debug("Start Check for Consistency - LayerPermission");
			// Deletion is also refused while any layer permission still refers to this filter.
			GeoLayerPermission[] pLayerPermissions = mUserMgmt.FindLayerPermissions_Internal(strGUID, true);
			if (pLayerPermissions.Length != 0) throw new GeoException(GeoException.F_DELETE_CONSISTENCY_ERROR_LP, System.Convert.ToString(pLayerPermissions.Length), pLayerPermissions[0].DisplayName(true), pLayerPermissions[0].GUID);
			if (logger.IsDebugEnabled) logger.Debug("End Check for Consistency - LayerPermission");
	
			// The state becomes Deleted before the connector removes the row, so if the connector
			// delete fails the object still reports Deleted.
			State = GeoObject.GeoObjectState.Deleted;
			mUserMgmt.GeoConnector.Delete(this);
			if (logger.IsInfoEnabled) logger.Info("End Delete");
		}
		#endregion
	}
}
