/*
 * Works out the effective rights a set of groups holds on layers, feature classes, tables, fields,
 * map views, applications and projects. Each _Internal method first replaces the supplied groups
 * with the array returned by GetAllParentGroups, then merges the permission entry each of those
 * groups has on the target. Layer, feature-class and table rights are ORed across groups, and
 * their query and extent filters are folded into one result filter. That filter ORs the where
 * clauses together and uses the union of the bounding boxes. Field rights come from the first
 * group that grants anything, map-view Restrict is ANDed, and access flags are gathered without
 * duplicates. The public wrappers null-check the target, call CheckDBConnection, delegate to the
 * _Internal method and call CloseDBConnection in a finally block.
 */
using System;
using System.Security;
using log4net;
using log4net.Layout;
using System.Configuration;
using System.Collections.Generic;
using System.Text;
using System.Collections;


namespace bralemex.UserMgmt
{
	/// <summary>Management of UserMgmt.</summary>
	public partial class GeoUserMgmt
	{
		/// <summary> Returns
		/// the permissions for a geolayer
		/// </summary>
		internal IGeoLayerPermission GetLayerPermission_Internal(GeoLayer pGeoLayer, GeoGroup[] pGeoGroups)
		{
			// The try/finally makes sure the End debug line is written even when the group check
			// or a permission lookup throws.
			try
			{
				if (logger.IsDebugEnabled) logger.Debug("Start GetGeoTemplatePermission_Internal");
				// A null or empty group array is rejected before any lookup. pGeoLayer must be
				// non-null, because its members are called inside the loop.
				if (pGeoGroups == null || pGeoGroups.Length == 0)
				{
					throw new GeoException(GeoException.A_GROUP_NULL_OR_EMPTY);
				}
				// The parameter is reassigned, so every later step iterates over the array
				// returned by GetAllParentGroups and not over the caller's array.
				pGeoGroups = GetAllParentGroups(pGeoGroups);
			    int i = 0;
				// These start values are overwritten by the first group that has an entry on the
				// layer. They only reach the result when no group has an entry, in which case all
				// eight rights come back true.
				bool geoView_Permission = true;
				bool geoSpatialSearch_Permission = true;
				bool geoQuery_Permission = true;
				bool geoGetFeature_Permission = true;
				bool geoCreate_Permission = true;
				bool geoDelete_Permission = true;
				bool geoModify_Permission = true;
				bool geoModifyGeometry_Permission = true;
				// This stays true until a group with a permission entry on the layer has been
				// processed, which decides between overwriting and ORing below.
				bool first = true;

                // These record which filter kinds appeared among the groups. hasGeoQueryFilter and
                // hasGeoExtentFilter decide which filter type is built after the loop.
                bool hasGeoSpatialFilter = false;
                bool hasGeoQueryFilter = false;
                bool hasGeoExtentFilter = false;
				
				// necessary if more than one group has a filter for This Table
				double minx = 999999999999.0;
				// The bounds start inverted, with min very large and max very negative, so the
				// first box fed through Math.Min/Math.Max replaces them. The check after the loop
				// detects the case where no box was fed in.
				double miny = 999999999999.0;
				double maxx = -999999999999.0;
				double maxy = -999999999999.0;
				// This collects each non-empty query where clause in parentheses, joined with " OR
				// ".
				System.Text.StringBuilder wherebuffer = new System.Text.StringBuilder();
			    // The name stays "" until a query or extent filter is seen, then takes that
			    // filter's name, and becomes "generated" once a second such filter arrives. For
			    // example, filters named "A" then "B" give "generated".
			    string name = "";
				for (; i < pGeoGroups.Length; i++)
				{
					// Groups with no permission entry on this layer are skipped, so they change
					// neither the rights nor the filter.
					if (pGeoLayer.hasPermission_Internal(pGeoGroups[i]))
					{
						GeoLayerPermission perm = pGeoLayer.Permission_Internal(pGeoGroups[i]);
						// Filter_Internal may be null; such a group then adds rights but no
						// filter.
						GeoFilter geofilter = perm.Filter_Internal;
						// BooleanAND comparing permission
						if (first)
						{
							first = false;
							// The first granting group sets all eight rights directly, replacing
							// the true start values.
							geoCreate_Permission = perm.Permission(GeoLayerPermissionType.CreateObject);
							geoDelete_Permission = perm.Permission(GeoLayerPermissionType.DeleteObject);
							geoModify_Permission = perm.Permission(GeoLayerPermissionType.ModifyObject);
							geoModifyGeometry_Permission = perm.Permission(GeoLayerPermissionType.ModifyGeometry);
							geoQuery_Permission = perm.Permission(GeoLayerPermissionType.QueryAttribute);
							geoGetFeature_Permission = perm.Permission(GeoLayerPermissionType.QueryMetaInfo);
							geoSpatialSearch_Permission = perm.Permission(GeoLayerPermissionType.Select);
							geoView_Permission = perm.Permission(GeoLayerPermissionType.View);
						}
						else
						{
							// Later groups OR their rights in, so a right holds if any granting
							// group has it. For example, group A with View=true, Create=false and
							// group B with View=false, Create=true yield View=true, Create=true.
							geoCreate_Permission = geoCreate_Permission || perm.Permission(GeoLayerPermissionType.CreateObject);
							geoDelete_Permission = geoDelete_Permission || perm.Permission(GeoLayerPermissionType.DeleteObject);
							geoModify_Permission = geoModify_Permission || perm.Permission(GeoLayerPermissionType.ModifyObject);
							geoQuery_Permission = geoQuery_Permission || perm.Permission(GeoLayerPermissionType.QueryAttribute);
							geoGetFeature_Permission = geoGetFeature_Permission || perm.Permission(GeoLayerPermissionType.QueryMetaInfo);
							geoSpatialSearch_Permission = geoSpatialSearch_Permission || perm.Permission(GeoLayerPermissionType.Select);
							geoView_Permission = geoView_Permission || perm.Permission(GeoLayerPermissionType.View);
							geoModifyGeometry_Permission = geoModifyGeometry_Permission || perm.Permission(GeoLayerPermissionType.ModifyGeometry);
						}

						// Groups without a filter leave the clause, bounds and name as they were.
						if (geofilter != null)
						{
							// BooleanAND comparing filter
							if (geofilter is GeoQueryFilter)
							{
							    if (name.Equals(""))
							    {
							        name = geofilter.Name;
							    }
							    else
							    {
							        name = "generated";
							    }
								if (logger.IsDebugEnabled) logger.Debug("Filter is a GeoQueryFilter");
								// WhereClause is dereferenced, so it must be non-null. An empty
								// clause is skipped, which keeps "()" out of the combined clause.
								if (!((GeoQueryFilter) geofilter).WhereClause.Equals(""))
								{
									// " OR " is only inserted between entries. Clauses "x=1" then
									// "y=2" give "(x=1) OR (y=2)".
									if (wherebuffer.Length > 0)
									{
										wherebuffer.Append(" OR ");
									}
									wherebuffer.Append("(").Append(((GeoQueryFilter) geofilter).WhereClause).Append(")");
								}
								// A box is merged only when all four coordinates are nonzero. A
								// filter with MinX=0 adds no bounds but still counts as a query
								// filter below.
								if (((GeoQueryFilter) geofilter).MinX != 0.0 && ((GeoQueryFilter) geofilter).MinY != 0.0 && ((GeoQueryFilter) geofilter).MaxX != 0.0 && ((GeoQueryFilter) geofilter).MaxY != 0.0)
								{
									// The running box grows to the union. (10,20)-(30,40) merged
									// with (5,25)-(35,38) gives (5,20)-(35,40).
									minx = Math.Min(minx, ((GeoQueryFilter) geofilter).MinX);
									miny = Math.Min(miny, ((GeoQueryFilter) geofilter).MinY);
									maxx = Math.Max(maxx, ((GeoQueryFilter) geofilter).MaxX);
									maxy = Math.Max(maxy, ((GeoQueryFilter) geofilter).MaxY);
								}
							    // This is set even when the clause was empty and the box was
							    // skipped, so a GeoQueryFilter is still produced.
							    hasGeoQueryFilter = true;
							}
							else if (geofilter is GeoExtentFilter)
							{
                                // Extent boxes go into the same running bounds as query boxes.
                                // When both kinds appear, the resulting box covers both.
                                if (logger.IsDebugEnabled) logger.Debug("Filter is a GeoExtentFilter");
                                if (name.Equals(""))
                                {
                                    name = geofilter.Name;
                                }
                                else
                                {
                                    name = "generated";
                                }

								// The same all-nonzero rule applies here. A box with any zero
								// coordinate is ignored, although the extent filter still counts.
								if (((GeoExtentFilter) geofilter).MinX != 0.0 && ((GeoExtentFilter) geofilter).MinY != 0.0 && ((GeoExtentFilter) geofilter).MaxX != 0.0 && ((GeoExtentFilter) geofilter).MaxY != 0.0)
								{
									minx = Math.Min(minx, ((GeoExtentFilter) geofilter).MinX);
									miny = Math.Min(miny, ((GeoExtentFilter) geofilter).MinY);
									maxx = Math.Max(maxx, ((GeoExtentFilter) geofilter).MaxX);
									maxy = Math.Max(maxy, ((GeoExtentFilter) geofilter).MaxY);
								}
							    hasGeoExtentFilter = true;
							}
							else if (geofilter is GeoSpatialFilter)
							{
								// A spatial filter only sets this flag. It adds no clause, no box
								// and no name, and it does not produce a result filter.
								if (logger.IsDebugEnabled) logger.Debug("Filter is a GeoSpatialFilter");
								hasGeoSpatialFilter = true;
							}
						}
						// These debug lines show the cumulative clause and bounds after each
						// granting group.
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: Where-Clause: " + wherebuffer);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MinX: " + minx);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MinY: " + miny);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MaxX: " + maxx);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MaxY: " + maxy);
					}
				}
				// If all four bounds still hold their start values, no box was merged, and they
				// are reset to 0.0 so the result carries zeros rather than the start values.
				if (minx == 999999999999.0 && miny == 999999999999.0 && maxx == -999999999999.0 && maxy == -999999999999.0)
				{
					minx = 0.0;
					miny = 0.0;
					maxx = 0.0;
					maxy = 0.0;
				}
				GeoFilter filter =null;
                // A query filter takes precedence. If any group had one, the result is a
                // GeoQueryFilter, even if other groups had extent filters, and its clause may be
                // empty.
                if (hasGeoQueryFilter)
				{
                    filter = new GeoQueryFilter(this, name);
                    ((GeoQueryFilter)filter).WhereClause = wherebuffer.ToString();
                    ((GeoQueryFilter)filter).MinX = minx;
                    ((GeoQueryFilter)filter).MaxX = maxx;
                    ((GeoQueryFilter)filter).MinY = miny;
					((GeoQueryFilter)filter).MaxY = maxy;
                }
                else if (hasGeoExtentFilter)
                {
                    // An extent filter is produced only when no query filter appeared. It carries
                    // the merged box and no clause.
                    filter = new GeoExtentFilter(this, name);
					((GeoExtentFilter)filter).MinX = minx;
                    ((GeoExtentFilter)filter).MaxX = maxx;
                    ((GeoExtentFilter)filter).MinY = miny;
                    ((GeoExtentFilter)filter).MaxY = maxy;
                }
                else
                {
					//Filter stays null!
                }

				// The rights are passed in constructor order (view, spatial search, query, get
				// feature, create, modify, delete, modify geometry), which differs from the order
				// they were computed in. Keep this order when editing.
				GeoLayerPermission_Extended result = new GeoLayerPermission_Extended(pGeoLayer, "", "", filter, geoView_Permission, geoSpatialSearch_Permission, geoQuery_Permission,
				    geoGetFeature_Permission, geoCreate_Permission, geoModify_Permission, geoDelete_Permission, geoModifyGeometry_Permission);
				return result;
			}
			finally
			{
                if (logger.IsDebugEnabled) logger.Debug("End GetGeoTemplatePermission_Internal");
			}
		}


		/// <summary>Gets the featureclass-permission.</summary>
		/// <param name="pGeoFeatureClass">the featureclass</param>
		/// <param name="pGeoGroups">the group</param>
		/// <returns>the feature-permission</returns>
		public IGeoFeatureClassPermission  GetFeatureClassPermission(GeoFeatureClass pGeoFeatureClass, GeoGroup[] pGeoGroups)
		{
            // The target is validated before any connection work. The groups are validated inside
            // GetFeatureClassPermission_Internal.
            if (logger.IsDebugEnabled) logger.Debug("Start GetFeatureClassPermission");
			if (pGeoFeatureClass == null)
			{
				// A null feature class throws GeoException A_NULLREFERENCE carrying the parameter
				// name.
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoFeatureClass");
			}
			try
			{
				// CheckDBConnection runs before the lookup, and CloseDBConnection in the finally
				// block runs whether the internal call returns or throws, for example on an empty
				// group array.
				CheckDBConnection();
				return GetFeatureClassPermission_Internal(pGeoFeatureClass, pGeoGroups);
			}
			finally
			{
				CloseDBConnection();
                if (logger.IsDebugEnabled) logger.Debug("End GetFeatureClassPermission");
			}
		}

		/// <summary>Gets the featureclass-permission.</summary>
		/// <param name="pGeoFeatureClass">the featureclass</param>
		/// <param name="pGeoGroups">the group</param>
		/// <returns>the feature-permission</returns>
		internal IGeoFeatureClassPermission  GetFeatureClassPermission_Internal(GeoFeatureClass pGeoFeatureClass, GeoGroup[] pGeoGroups)
		{
			// The try/finally guarantees the End debug line, matching the layer method.
			try
			{
                if (logger.IsDebugEnabled) logger.Debug("Start GetFeatureClassPermission_Internal");
				// Null or empty groups throw before expansion. pGeoFeatureClass must be non-null,
				// since it is dereferenced in the loop.
				if (pGeoGroups == null || pGeoGroups.Length == 0)
				{
					throw new GeoException(GeoException.A_GROUP_NULL_OR_EMPTY);
				}
				// After this, the loop works on the array returned by GetAllParentGroups.
				pGeoGroups = GetAllParentGroups(pGeoGroups);

			    int i = 0;
				// These cover seven rights, with no ModifyGeometry. All stay true when no group
				// has an entry on the feature class.
				bool geoView_Permission = true;
				bool geoSpatialSearch_Permission = true;
				bool geoQuery_Permission = true;
				bool geoGetFeature_Permission = true;
				bool geoCreate_Permission = true;
				bool geoDelete_Permission = true;
				bool geoModify_Permission = true;

                bool hasGeoSpatialFilter = false;
                bool hasGeoQueryFilter = false;
                bool hasGeoExtentFilter = false;
				
				// necessary if more than one group has a filter for This Table
				double minx = 999999999999.0;
				double miny = 999999999999.0;
				double maxx = -999999999999.0;
				double maxy = -999999999999.0;
				System.Text.StringBuilder wherebuffer = new System.Text.StringBuilder();
				string name="";
				// This switches from assigning to ORing once the first granting group has been
				// handled.
				bool first = true;
				for (; i < pGeoGroups.Length; i++)
				{	
				    // Groups without an entry on the feature class are ignored entirely.
				    if (pGeoFeatureClass.hasPermission_Internal(pGeoGroups[i]))
					{
					    GeoFeatureClassPermission perm = pGeoFeatureClass.Permission_Internal(pGeoGroups[i]);
					    GeoFilter geofilter = perm.Filter_Internal;
					    // BooleanAND comparing permission
						if (first)
						{
							first = false;
							// The first granting group's seven rights replace the true start
							// values.
							geoCreate_Permission = perm.Permission(GeoFeatureClassPermissionType.CreateObject);
							geoDelete_Permission = perm.Permission(GeoFeatureClassPermissionType.DeleteObject);
							geoModify_Permission = perm.Permission(GeoFeatureClassPermissionType.ModifyObject);
							geoQuery_Permission = perm.Permission(GeoFeatureClassPermissionType.QueryAttribute);
							geoGetFeature_Permission = perm.Permission(GeoFeatureClassPermissionType.QueryMetaInfo);
							geoSpatialSearch_Permission = perm.Permission(GeoFeatureClassPermissionType.Select);
							geoView_Permission = perm.Permission(GeoFeatureClassPermissionType.View);
						}
						else
						{
							// Each further granting group can only add rights, because every right
							// is ORed.
							geoCreate_Permission = geoCreate_Permission || perm.Permission(GeoFeatureClassPermissionType.CreateObject);
							geoDelete_Permission = geoDelete_Permission || perm.Permission(GeoFeatureClassPermissionType.DeleteObject);
							geoModify_Permission = geoModify_Permission || perm.Permission(GeoFeatureClassPermissionType.ModifyObject);
							geoQuery_Permission = geoQuery_Permission || perm.Permission(GeoFeatureClassPermissionType.QueryAttribute);
							geoGetFeature_Permission = geoGetFeature_Permission || perm.Permission(GeoFeatureClassPermissionType.QueryMetaInfo);
							geoSpatialSearch_Permission = geoSpatialSearch_Permission || perm.Permission(GeoFeatureClassPermissionType.Select);
							geoView_Permission = geoView_Permission || perm.Permission(GeoFeatureClassPermissionType.View);
						}
						if (geofilter != null)
						{
							// BooleanAND comparing filter
						    if (name.Equals(""))
						    {
						        name = geofilter.Name;
						    }
						    else
						    {
						        name = "generated";
						    }
							if (geofilter is GeoQueryFilter)
							{
								if (logger.IsDebugEnabled) logger.Debug("Filter is a GeoQueryFilter");
								// A non-empty clause is wrapped in parentheses and joined with "
								// OR ". WhereClause must not be null.
								if (!((GeoQueryFilter) geofilter).WhereClause.Equals(""))
								{
									if (wherebuffer.Length > 0)
									{
										wherebuffer.Append(" OR ");
									}
									wherebuffer.Append("(").Append(((GeoQueryFilter) geofilter).WhereClause).Append(")");
								}
								// Only boxes with all four coordinates nonzero widen the union
								// bounds.
								if (((GeoQueryFilter) geofilter).MinX != 0.0 && ((GeoQueryFilter) geofilter).MinY != 0.0 && ((GeoQueryFilter) geofilter).MaxX != 0.0 && ((GeoQueryFilter) geofilter).MaxY != 0.0)
								{
									minx = Math.Min(minx, ((GeoQueryFilter) geofilter).MinX);
									miny = Math.Min(miny, ((GeoQueryFilter) geofilter).MinY);
									maxx = Math.Max(maxx, ((GeoQueryFilter) geofilter).MaxX);
									maxy = Math.Max(maxy, ((GeoQueryFilter) geofilter).MaxY);
								}
							    // Any query filter makes the result a GeoQueryFilter, regardless
							    // of whether its clause or box contributed.
							    hasGeoQueryFilter = true;
							}
							else if (geofilter is GeoExtentFilter)
							{
								if (logger.IsDebugEnabled) logger.Debug("Filter is a GeoExtentFilter");
								// Extent boxes feed the same bounds as query boxes, under the same
								// all-nonzero rule.
								if (((GeoExtentFilter) geofilter).MinX != 0.0 && ((GeoExtentFilter) geofilter).MinY != 0.0 && ((GeoExtentFilter) geofilter).MaxX != 0.0 && ((GeoExtentFilter) geofilter).MaxY != 0.0)
								{
									minx = Math.Min(minx, ((GeoExtentFilter) geofilter).MinX);
									miny = Math.Min(miny, ((GeoExtentFilter) geofilter).MinY);
									maxx = Math.Max(maxx, ((GeoExtentFilter) geofilter).MaxX);
									maxy = Math.Max(maxy, ((GeoExtentFilter) geofilter).MaxY);
								}
							    hasGeoExtentFilter = true;
							}
							else if (geofilter is GeoSpatialFilter)
							{
								// A spatial filter affects only the name here. It yields no
								// clause, bounds or result filter.
								if (logger.IsDebugEnabled) logger.Debug("Filter is a GeoSpatialFilter");
							    hasGeoSpatialFilter = true;
							}
						}
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: Where-Clause: " + wherebuffer);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MinX: " + minx);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MinY: " + miny);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MaxX: " + maxx);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MaxY: " + maxy);
					}
				}

                GeoFilter filter = null;
				// If no box was merged, all four bounds are reset from their start values to 0.0
				// before the filter is built.
				if (minx == 999999999999.0 && miny == 999999999999.0 && maxx == -999999999999.0 && maxy == -999999999999.0)
				{
					minx = 0.0;
					miny = 0.0;
					maxx = 0.0;
					maxy = 0.0;
				}
                // The query filter wins over the extent filter. The result has the merged clause
                // and the union box.
                if (hasGeoQueryFilter)
                {
                    filter = new GeoQueryFilter(this, name);
                    ((GeoQueryFilter)filter).WhereClause = wherebuffer.ToString();
                    ((GeoQueryFilter)filter).MinX = minx;
                    ((GeoQueryFilter)filter).MaxX = maxx;
                    ((GeoQueryFilter)filter).MinY = miny;
                    ((GeoQueryFilter)filter).MaxY = maxy;
                }
                else if (hasGeoExtentFilter)
                {
                    // An extent filter is built only when no query filter was seen among the
                    // granting groups.
                    filter = new GeoExtentFilter(this, name);
                    ((GeoExtentFilter)filter).MinX = minx;
                    ((GeoExtentFilter)filter).MaxX = maxx;
                    ((GeoExtentFilter)filter).MinY = miny;
                    ((GeoExtentFilter)filter).MaxY = maxy;
                }
                else
                {
                    //Filter stays null!
                }


				// Seven rights are passed in constructor order: view, spatial search, query, get
				// feature, create, modify, delete.
				GeoFeatureClassPermission_Extended result = new GeoFeatureClassPermission_Extended(pGeoFeatureClass, "", "", filter, geoView_Permission, geoSpatialSearch_Permission, geoQuery_Permission, geoGetFeature_Permission, geoCreate_Permission, geoModify_Permission, geoDelete_Permission);
				return result;
			}
			finally
			{
				if (logger.IsDebugEnabled) logger.Debug("End GetFeatureClassPermission_Internal");
			}
		}

        /// <summary> Returns
        /// the permissions for a field
        /// </summary>
        internal IGeoFieldPermission GetFieldPermission_Internal(GeoField pGeoField, GeoGroup[] pGeoGroups)
		{
			// The try/finally ensures the End debug line is written even if validation throws.
			try
			{
				if (logger.IsDebugEnabled) logger.Debug("Start GetGeoTemplatePermission_Internal");
				// Null or empty groups throw. pGeoField must be non-null, as it is dereferenced in
				// the loop and for its GUID.
				if (pGeoGroups == null || pGeoGroups.Length == 0)
				{
					throw new GeoException(GeoException.A_GROUP_NULL_OR_EMPTY);
				}
				pGeoGroups = GetAllParentGroups(pGeoGroups);
			    int i = 0;
				// Both rights start false and stay false when no group has an entry on the field.
				bool geofieldread_permission = false;
				bool geofieldwrite_permission = false;
				// The loop stops as soon as either right is true, so the first granting group with
				// any right decides both values. For example, group 1 (read=false, write=false),
				// then group 2 (read=true, write=false), then group 3 (write=true) gives
				// read=true, write=false, and group 3 is never checked.
				for (; !geofieldread_permission && !geofieldwrite_permission && i < pGeoGroups.Length; i++)
				{
					if (pGeoField.hasPermission_Internal(pGeoGroups[i]))
					{
                        // Both values are taken from the same group's entry. A group granting
                        // neither keeps both false and lets the loop continue.
                        geofieldread_permission = pGeoField.Permission_Internal(pGeoGroups[i]).CanRead;
                        geofieldwrite_permission = pGeoField.Permission_Internal(pGeoGroups[i]).CanWrite;
					}
				}

				// The result refers to the field by its GUID and carries the two rights from the
				// deciding group.
				GeoFieldPermission result = new GeoFieldPermission(this, pGeoField.GUID, "", "", geofieldread_permission, geofieldwrite_permission);
				return result;
			}
			finally
			{
                if (logger.IsDebugEnabled) logger.Debug("End GetGeoTemplatePermission_Internal");
			}
		}

		/// <summary>Gets the field permissions.</summary>
		/// <param name="pGeoField">the field</param>
		/// <param name="pGeoGroups">the groups</param>
		/// <returns>the permission</returns>
		public IGeoFieldPermission GetFieldPermission(GeoField pGeoField, GeoGroup[] pGeoGroups)
		{
			// The target is validated before CheckDBConnection; the groups are validated in the
			// internal method.
			if (logger.IsDebugEnabled) logger.Debug("Start GetFieldPermission");
			if (pGeoField == null)
			{
				// A null field throws GeoException A_NULLREFERENCE naming the parameter.
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoField");
			}
			try
			{
				// The connection is checked before the lookup and closed in finally, even if the
				// internal method throws.
				CheckDBConnection();
				return GetFieldPermission_Internal(pGeoField, pGeoGroups);
			}
			finally
			{
				CloseDBConnection();
				if (logger.IsDebugEnabled) logger.Debug("End GetFieldPermission");
			}
		}

		/// <summary>Gets the table permissions.</summary>
		/// <param name="pGeoTable">the table</param>
		/// <param name="pGeoGroups">the groups</param>
		/// <returns>the permission</returns>
		public IGeoTablePermission  GetTablePermission(GeoTable pGeoTable, GeoGroup[] pGeoGroups)
		{
			// The table is validated before connecting. An empty group array throws later, inside
			// the internal call.
			if (logger.IsDebugEnabled) logger.Debug("Start GetTablePermission");
			if (pGeoTable == null)
			{
				// A null table throws GeoException A_NULLREFERENCE naming the parameter.
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoTable");
			}
			try
			{
				// The connection is checked first and closed in finally, whatever the internal
				// method does.
				CheckDBConnection();
                return GetTablePermission_Internal(pGeoTable, pGeoGroups);
			}
			finally
			{
				CloseDBConnection();
                if (logger.IsDebugEnabled) logger.Debug("End GetTablePermission");
			}
		}

		/// <summary>
		/// Merges table rights and filters across the expanded groups, in the same way as the
		/// feature-class method, with seven rights.
		/// </summary>
		internal IGeoTablePermission GetTablePermission_Internal(GeoTable pGeoTable, GeoGroup[] pGeoGroups)
		{
			try
			{
                if (logger.IsDebugEnabled) logger.Debug("Start GetTablePermission_Internal");
				// Null or empty groups throw GeoException A_GROUP_NULL_OR_EMPTY before any table
				// lookup.
				if (pGeoGroups == null || pGeoGroups.Length == 0)
				{
					throw new GeoException(GeoException.A_GROUP_NULL_OR_EMPTY);
				}
				// The loop below runs over the array from GetAllParentGroups.
				pGeoGroups = GetAllParentGroups(pGeoGroups);
				int i = 0;
				// All seven rights stay true if no group has an entry on the table.
				bool geoView_Permission = true;
				bool geoSpatialSearch_Permission = true;
				bool geoQuery_Permission = true;
				bool geoGetFeature_Permission = true;
				bool geoCreate_Permission = true;
				bool geoDelete_Permission = true;
				bool geoModify_Permission = true;

                bool hasGeoSpatialFilter = false;
                bool hasGeoQueryFilter = false;
                bool hasGeoExtentFilter = false;
			
				// necessary if more than one group has a filter for This Table
				double minx = 999999999999.0;
				double miny = 999999999999.0;
				double maxx = -999999999999.0;
				double maxy = -999999999999.0;
				System.Text.StringBuilder wherebuffer = new System.Text.StringBuilder();
				string name="";
				bool first = true;
				// Groups without an entry are skipped. The first granting group assigns the
				// rights, and later ones OR into them.
				for (; i < pGeoGroups.Length; i++)
				{
				    if (pGeoTable.hasPermission_Internal(pGeoGroups[i]))
					{
						GeoTablePermission perm = pGeoTable.Permission_Internal(pGeoGroups[i]);
						GeoFilter geofilter = perm.Filter_Internal;
						
						// BooleanAND comparing permission
						if (first)
						{
							first = false;
							// The first granting group's rights replace the start values.
							geoCreate_Permission = perm.Permission(GeoTablePermissionType.CreateObject);
							geoDelete_Permission = perm.Permission(GeoTablePermissionType.DeleteObject);
							geoModify_Permission = perm.Permission(GeoTablePermissionType.ModifyObject);
							geoQuery_Permission = perm.Permission(GeoTablePermissionType.QueryAttribute);
							geoGetFeature_Permission = perm.Permission(GeoTablePermissionType.QueryMetaInfo);
							geoSpatialSearch_Permission = perm.Permission(GeoTablePermissionType.Select);
							geoView_Permission = perm.Permission(GeoTablePermissionType.View);
						}
						else
						{
							// Later groups add rights by OR. For example, Delete is true if any
							// granting group allows it.
							geoCreate_Permission = geoCreate_Permission || perm.Permission(GeoTablePermissionType.CreateObject);
							geoDelete_Permission = geoDelete_Permission || perm.Permission(GeoTablePermissionType.DeleteObject);
							geoModify_Permission = geoModify_Permission || perm.Permission(GeoTablePermissionType.ModifyObject);
							geoQuery_Permission = geoQuery_Permission || perm.Permission(GeoTablePermissionType.QueryAttribute);
							geoGetFeature_Permission = geoGetFeature_Permission || perm.Permission(GeoTablePermissionType.QueryMetaInfo);
							geoSpatialSearch_Permission = geoSpatialSearch_Permission || perm.Permission(GeoTablePermissionType.Select);
							geoView_Permission = geoView_Permission || perm.Permission(GeoTablePermissionType.View);
						}
						// There is no separate null check here, because the "is" test is false for
						// a null filter, which then falls through all three branches.
						if (geofilter is GeoQueryFilter)
						{
						    // The name follows the first filter and becomes "generated" on the
						    // second. This applies to query, extent and spatial filters alike in
						    // this method.
						    if (name.Equals(""))
						    {
						        name = geofilter.Name;
						    }
						    else
						    {
						        name = "generated";
						    }
							if (logger.IsDebugEnabled) logger.Debug("Filter is a GeoQueryFilter");
							// Non-empty clauses are ORed in parentheses, for example "(a=1) OR
							// (b=2)". WhereClause must be non-null.
							if (!((GeoQueryFilter) geofilter).WhereClause.Equals(""))
							{
								if (wherebuffer.Length > 0)
								{
									wherebuffer.Append(" OR ");
								}
								wherebuffer.Append("(").Append(((GeoQueryFilter) geofilter).WhereClause).Append(")");
							}
							// A box widens the union only if none of its four coordinates is zero.
							if (((GeoQueryFilter) geofilter).MinX != 0.0 && ((GeoQueryFilter) geofilter).MinY != 0.0 && ((GeoQueryFilter) geofilter).MaxX != 0.0 && ((GeoQueryFilter) geofilter).MaxY != 0.0)
							{
								minx = Math.Min(minx, ((GeoQueryFilter) geofilter).MinX);
								miny = Math.Min(miny, ((GeoQueryFilter) geofilter).MinY);
								maxx = Math.Max(maxx, ((GeoQueryFilter) geofilter).MaxX);
								maxy = Math.Max(maxy, ((GeoQueryFilter) geofilter).MaxY);
							}
						    // This is set for every query filter, so the result is a
						    // GeoQueryFilter even when nothing was added to the clause or bounds.
						    hasGeoQueryFilter = true;
                        }
						else if (geofilter is GeoExtentFilter)
						{
						    if (name.Equals(""))
						    {
						        name = geofilter.Name;
						    }
						    else
						    {
						        name = "generated";
						    }
							if (logger.IsDebugEnabled) logger.Debug("Filter is a GeoExtentFilter");
							// Extent boxes share the running bounds and the all-nonzero rule with
							// query boxes.
							if (((GeoExtentFilter) geofilter).MinX != 0.0 && ((GeoExtentFilter) geofilter).MinY != 0.0 && ((GeoExtentFilter) geofilter).MaxX != 0.0 && ((GeoExtentFilter) geofilter).MaxY != 0.0)
							{
								minx = Math.Min(minx, ((GeoExtentFilter) geofilter).MinX);
								miny = Math.Min(miny, ((GeoExtentFilter) geofilter).MinY);
								maxx = Math.Max(maxx, ((GeoExtentFilter) geofilter).MaxX);
								maxy = Math.Max(maxy, ((GeoExtentFilter) geofilter).MaxY);
							}
						    hasGeoExtentFilter = true;
                        }
						else if (geofilter is GeoSpatialFilter)
						{
						    if (name.Equals(""))
						    {
						        name = geofilter.Name;
						    }
						    else
						    {
						        name = "generated";
						    }
							// A spatial filter contributes only to the name, adding no clause,
							// bounds or result filter.
							if (logger.IsDebugEnabled) logger.Debug("Filter is a GeoSpatialFilter");
						    hasGeoSpatialFilter = true;
                        }
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: Where-Clause: " + wherebuffer);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MinX: " + minx);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MinY: " + miny);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MaxX: " + maxx);
						if (logger.IsDebugEnabled) logger.Debug("intermediate Result: MaxY: " + maxy);
					}
				}
				// If no box was merged, the start bounds are replaced by 0.0.
				if (minx == 999999999999.0 && miny == 999999999999.0 && maxx == -999999999999.0 && maxy == -999999999999.0)
				{
					minx = 0.0;
					miny = 0.0;
					maxx = 0.0;
					maxy = 0.0;
				}
			    GeoFilter filter = null;
			    // A query filter takes precedence over an extent filter. With neither, the filter
			    // stays null.
			    if (hasGeoQueryFilter)
			    {
			        filter = new GeoQueryFilter(this, name);
			        ((GeoQueryFilter)filter).WhereClause = wherebuffer.ToString();
			        ((GeoQueryFilter)filter).MinX = minx;
			        ((GeoQueryFilter)filter).MaxX = maxx;
			        ((GeoQueryFilter)filter).MinY = miny;
			        ((GeoQueryFilter)filter).MaxY = maxy;
			    }
			    else if (hasGeoExtentFilter)
			    {
			        filter = new GeoExtentFilter(this, name);
			        ((GeoExtentFilter)filter).MinX = minx;
			        ((GeoExtentFilter)filter).MaxX = maxx;
			        ((GeoExtentFilter)filter).MinY = miny;
			        ((GeoExtentFilter)filter).MaxY = maxy;
			    }
			    else
			    {
			        //Filter stays null!
			    }
				// The constructor receives this manager first, then the table, and then the rights
				// in constructor order: view, spatial search, query, get feature, create, modify,
				// delete.
				GeoTablePermission_Extended result = new GeoTablePermission_Extended(this, pGeoTable, "", "", filter, 
                    geoView_Permission, geoSpatialSearch_Permission, geoQuery_Permission, geoGetFeature_Permission, geoCreate_Permission, geoModify_Permission, geoDelete_Permission);
				return result;
			}
			finally
			{
				if (logger.IsDebugEnabled) logger.Debug("End GetTablePermission_Internal");
			}
		}

		internal IGeoMapViewPermission GetMapViewPermission_Internal(GeoMapView pGeoMapView, GeoGroup[] pGeoGroups)
		{
			// The try/finally ensures the End debug line is written on every exit.
			try
			{
                if (logger.IsDebugEnabled) logger.Debug("Start GetMapViewPermission_Internal");
				// Null or empty groups throw. pGeoMapView must be non-null, since it is
				// dereferenced in the loop and for its GUID.
				if (pGeoGroups == null || pGeoGroups.Length == 0)
				{
					throw new GeoException(GeoException.A_GROUP_NULL_OR_EMPTY);
				}
				// The loop runs over the array returned by GetAllParentGroups.
				pGeoGroups = GetAllParentGroups(pGeoGroups);
				int i = 0;
				// This stays false when no group has an entry on the map view.
				bool geomapviewrestict_permission = false;
				bool first = true;
				for (; i < pGeoGroups.Length; i++)
				{
					if (pGeoMapView.hasPermission_Internal(pGeoGroups[i]))
					{
						if (first)
						{
							// The first granting group's Restrict value becomes the starting
							// value.
							geomapviewrestict_permission = pGeoMapView.Permission_Internal(pGeoGroups[i]).Restrict;
							first = false;
						}
						else
						{
							// Restrict is ANDed, so it stays true only if every granting group
							// restricts. For example, true and false give false.
							geomapviewrestict_permission = geomapviewrestict_permission && pGeoMapView.Permission_Internal(pGeoGroups[i]).Restrict;
						}
					}
				}
				// The result carries the map view's GUID and the combined Restrict value.
				GeoMapViewPermission result = new GeoMapViewPermission(this, pGeoMapView.GUID, "", "", geomapviewrestict_permission);
				return result;
			}
			finally
			{
                if (logger.IsDebugEnabled) logger.Debug("End GetMapViewPermission_Internal");
			}
		}

		/// <summary>Gets the mapview permissions.</summary>
		/// <param name="pGeoMapView">the mapview</param>
		/// <param name="pGeoGroups">the groups</param>
		/// <returns>the permission</returns>
		public IGeoMapViewPermission GetMapViewPermission(GeoMapView pGeoMapView, GeoGroup[] pGeoGroups)
		{
			// The map view is validated before connecting, and the groups are validated inside the
			// internal method.
			if (logger.IsDebugEnabled) logger.Debug("Start GetMapViewPermission");
			if (pGeoMapView == null)
			{
				// A null map view throws GeoException A_NULLREFERENCE naming the parameter.
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoMapView");
			}
			try
			{
				// The connection is checked before the lookup and closed in finally.
				CheckDBConnection();
				return GetMapViewPermission_Internal(pGeoMapView, pGeoGroups);
			}
			finally
			{
				CloseDBConnection();
				if (logger.IsDebugEnabled) logger.Debug("End GetMapViewPermission");
			}
		}

		/// <summary>Gets the access-flag for an action.</summary>
		/// <param name="pGeoApplication">the action</param>
		/// <param name="pGeoGroups">the groups</param>
		/// <returns>the access-flag</returns>
		public  GeoApplicationAccessFlag[] GetApplicationAccessFlags(GeoApplication pGeoApplication, GeoGroup[] pGeoGroups)
		{
            // This overload filters by application only: the internal call receives a null role.
            if (logger.IsDebugEnabled) logger.Debug("Start GetApplicationAccessFlag");
			if (pGeoApplication == null)
			{
				// A null application throws GeoException A_NULLREFERENCE before any connection
				// work.
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoApplication");
			}
			try
			{
				CheckDBConnection();
				// Passing null as the role means every role of the application counts.
				return GetApplicationAccessFlags_Internal(pGeoApplication, pGeoGroups, null);
			}
			finally
			{
				CloseDBConnection();
                if (logger.IsDebugEnabled) logger.Debug("End GetApplicationAccessFlag");
			}
		}

		/// <summary>Gets the access-flag for an action.</summary>
		/// <param name="pGeoApplicationRole">the action</param>
		/// <param name="pGeoGroups">the groups</param>
		/// <returns>the access-flag</returns>
		public GeoApplicationAccessFlag[] GetApplicationAccessFlags(GeoApplicationRole pGeoApplicationRole, GeoGroup[] pGeoGroups)
		{
            // This overload filters by role. The internal method derives the application from the
            // role.
            if (logger.IsDebugEnabled) logger.Debug("Start GetApplicationAccessFlag:pGeoApplicationRole");
			if (pGeoApplicationRole == null)
			{
				// A null role throws GeoException A_NULLREFERENCE before connecting.
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoApplicationRole");
			}
			try
			{
				CheckDBConnection();
				// The application is passed as null and replaced inside by the role's Application.
				return GetApplicationAccessFlags_Internal(null, pGeoGroups, pGeoApplicationRole);
			}
			finally
			{
				CloseDBConnection();
                if (logger.IsDebugEnabled) logger.Debug("End GetApplicationAccessFlag:pGeoApplicationRole");
			}
		}

		/// <summary>returns all the AccessFlag for a perticular Applicatin</summary>
		/// <param name="pGeoGroups">User GeoGroups for which the AccessFlags are being obtained
		/// </param>
		/// <returns> This method returns all the AccessFlags the appropriate user has</returns>
		public GeoApplicationAccessFlag[] GetApplicationAccessFlags(GeoGroup[] pGeoGroups)
		{
            // There is no target to validate. Null or empty groups are rejected in the internal
            // method, after CheckDBConnection, and the finally still closes the connection.
            if (logger.IsDebugEnabled) logger.Debug("Start GetApplicationAccessFlag");
			try
			{
				CheckDBConnection();
				// With both application and role null, the internal method collects flags from
				// every role of every group profile.
				return GetApplicationAccessFlags_Internal(null, pGeoGroups, null);
			}
			finally
			{
				CloseDBConnection();
                if (logger.IsDebugEnabled) logger.Debug("End GetApplicationAccessFlag");
			}
		}

		/// <summary>Gets the access-flag for an action.</summary>
		/// <param name="pGeoGroups">the groups</param>
		/// <returns>the access-flag</returns>
		internal GeoApplicationAccessFlag[] GetApplicationAccessFlags_Internal(GeoApplication pGeoApplication, GeoGroup[] pGeoGroups, GeoApplicationRole pGeoApplicationRole)
		{
			// The try/finally guarantees the End debug line.
			try
			{
                if (logger.IsDebugEnabled) logger.Debug("Start GetApplicationAccessFlag_Internal");
				// Null or empty groups throw before expansion.
				if (pGeoGroups == null || pGeoGroups.Length == 0)
				{
					throw new GeoException(GeoException.A_GROUP_NULL_OR_EMPTY);
				}
				// Profiles are read from every group in the array returned by GetAllParentGroups.
				pGeoGroups = GetAllParentGroups(pGeoGroups);
				// This is keyed by flag GUID, so a flag reached through several roles or groups is
				// stored once.
				Hashtable result = new Hashtable(10);
                // When a role is given, its Application overrides pGeoApplication, so the
                // application filter below matches that role's application.
                if (pGeoApplicationRole != null)
			    {
			        pGeoApplication = pGeoApplicationRole.Application;
			    }

                foreach (GeoGroup it1 in pGeoGroups)
				{
                    GeoApplicationProfile profile = it1.ApplicationProfile_Internal;
                    // Groups without an application profile add no flags.
                    if (profile != null)
					{
                        foreach (GeoApplicationRole it2 in profile.ApplicationRoles_Internal)
						{
							// A null application matches roles of any application; otherwise the
							// role's Application GUID must equal it.
							if (pGeoApplication == null || it2.Application.GUID.Equals(pGeoApplication.GUID))
							{
							    // A null role accepts every role that passed the application
							    // check; otherwise only the role with the same GUID contributes.
							    if (pGeoApplicationRole == null || it2.GUID.Equals(pGeoApplicationRole.GUID))
							    {

							        // AccessFlags_Internal must be non-null, since its Length is
							        // read.
							        GeoApplicationAccessFlag[] flags = it2.AccessFlags_Internal;
                                    for (int i = 0; i < flags.Length; i++)
                                    {
                                        GeoApplicationAccessFlag flag = flags[i];
                                        // The first flag object seen for a GUID is kept, and later
                                        // duplicates are dropped.
                                        if (!result.ContainsKey(flag.GUID))
                                        {
                                            result.Add(flag.GUID, flag);
                                        }
                                    }
							    }
							}
						}
					}
				}
				// The array is sized to the number of distinct GUIDs. An empty result gives an
				// empty array, not null.
				GeoApplicationAccessFlag[] Flags = new GeoApplicationAccessFlag[result.Count];
				// Hashtable value order does not follow insertion order, so callers must not rely
				// on the order of the returned flags.
				result.Values.CopyTo(Flags, 0);
				return Flags;
			}
			finally
			{
                if (logger.IsDebugEnabled) logger.Debug("End GetApplicationAccessFlag_Internal");
			}
		}

		/// <summary>Gets the configuration of a project</summary>
		/// <param name="pGeoProject">The project the configuration is build for</param>
		/// <param name="pGeoGroups">The groups a user have</param>
		/// <returns>The Configuration object</returns>
		public IGeoProjectConfiguration GetProjectConfiguration(GeoProject pGeoProject, GeoGroup[] pGeoGroups)
		{
            // The project is validated before connecting, and the groups are passed through
            // unchecked here.
            if (logger.IsDebugEnabled) logger.Debug("Start GetProjectConfiguration");
			if (pGeoProject == null)
			{
				// A null project throws GeoException A_NULLREFERENCE naming the parameter.
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoProject");
			}
			try
			{
				// The connection is checked before building the configuration and closed in
				// finally, even if building throws.
				CheckDBConnection();
				return GetProjectConfiguration_Internal(pGeoProject, pGeoGroups);
			}
			finally
			{
				CloseDBConnection();
                if (logger.IsDebugEnabled) logger.Debug("End GetProjectConfiguration");
			}
		}
	}
}
