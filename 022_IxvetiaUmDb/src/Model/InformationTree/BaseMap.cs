/*
 * Renders a wrapped base map as readable text. The text holds its GUID, name and description, each
 * behind a resource label, followed by every permission formatted with its group, the group's
 * associated and not-associated user names, and the restrict flag.
 */
using Ixvetia.UmDb;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.UmDb.Resources;
using System.Linq;
using USMObjects = bralemex.UserMgmt;

namespace Ixvetia.UmDb.Model.InformationTree
{
    public class BaseMap
    {
        private IGeoBaseMap baseMaps;

        public IGeoBaseMap BaseMaps
        {
            get { return baseMaps; }
            internal set { baseMaps = value; }
        }

        /// <summary>
        /// BaseMaps must be set first, because the permission line reads BaseMaps.Permissions
        /// without a null check. When no permission text results, the Empty resource is appended in
        /// place of a separator.
        /// </summary>
        public override string ToString()
        {
            var geoBaseMapPermission = string.Join(UmDbResources.BaseMap_Permissions_Separator(), BaseMaps.Permissions.Select(permission => string.Format(UmDbResources.BaseMap_Permission_Format(), permission.GUID, permission.Group.Name, string.Join(UmDbResources.BaseMap_Users_Separator(), permission.Group.Users.Select(user => user.Name)), string.Join(UmDbResources.BaseMap_Users_Separator(), permission.Group.UsersNotAssociated.Select(user => user.Name)), permission.Restrict)));

            return UmDbResources.BaseMap_Guid() + this.BaseMaps?.GUID + UmDbResources.BaseMap_Name() + this.BaseMaps?.Name + UmDbResources.BaseMap_Description() + this.BaseMaps?.Description + (string.IsNullOrEmpty(geoBaseMapPermission) ? UmDbResources.Empty() : UmDbResources.BaseMap_Permissions_Separator() + geoBaseMapPermission);
        }
    }
}
