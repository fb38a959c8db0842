/*
 * Integration tests of the user management database against a live PostgreSQL instance, reached
 * through UmdbPostgres. Each test opens the database with UmdbPostgres.With, which disposes the
 * connection afterwards. It builds users, groups, projects, filters, maps or applications under
 * names made unique per run, then checks lookups, errors and merged permissions. Persistence tests
 * call Save in one With block and read back in a second one. Most other tests end with Reset, so
 * what they create is not kept in the shared database; all of them are skipped when
 * UMDB_PG_DISABLED is 1.
 */
using System;
using System.Linq;
using bralemex.UserMgmt;
using NUnit.Framework;

namespace bralemex.UserMgmt.Tests
{
    [TestFixture]
    public class GeoUserMgmtTests
    {
        [Test]
        public void CreatedUserGroupAndProjectAreFoundAfterSave()
        {
            // The names get a random suffix because saved rows stay in the database between runs,
            // and a fixed login or name would clash with the previous run's.
            string login = UmdbPostgres.Unique("user"), groupName = UmdbPostgres.Unique("group"), projectName = UmdbPostgres.Unique("prj");
            UmdbPostgres.With(umdb =>
            {
                GeoUser user = umdb.CreateUser("Test User", login, "secret");
                GeoGroup group = umdb.CreateGroup(groupName, "a group");
                GeoProject project = umdb.CreateProject(projectName, "a project", "config.xml");
                group.AppendUser(user);
                group.AppendProject(project);
                umdb.Save();
            });

            // The second With opens a fresh connection, so the finds below read what Save wrote
            // rather than objects still held by the first instance.
            UmdbPostgres.With(umdb =>
            {
                // Single fails the test if the login matches no user or more than one, which also
                // proves Save did not store the user twice.
                GeoUser user = umdb.FindUsers("*", login).Single();
                Assert.That(user.Groups.Select(g => g.Name), Is.EqualTo(new[] { groupName }));
                GeoGroup group = umdb.FindGroups(groupName, "*").Single();
                Assert.That(group.Projects.Select(p => p.Name), Is.EqualTo(new[] { projectName }));
                Assert.That(umdb.FindProjects(projectName, "*").Single().Description, Is.EqualTo("a project"));
            });
        }

        [Test]
        public void ResetUndoesWhatWasNotSaved()
        {
            string groupName = UmdbPostgres.Unique("group");
            UmdbPostgres.With(umdb =>
            {
                // The group is created but never saved, so Reset must drop it and the find right
                // after must come back empty.
                umdb.CreateGroup(groupName, "");
                umdb.Reset();
                Assert.That(umdb.FindGroups(groupName, "*"), Is.Empty);
            });
        }

        [Test]
        public void SchemaVersionIsReadFromTheVersionRow()
        {
            Assert.That(GeoUserMgmt.GetDBVersion(UmdbPostgres.OleDb()), Is.EqualTo("10.95"));
        }

        [Test]
        public void OnlyTheDatabaseAccountOpensTheUmdbWithALogin()
        {
            GeoOLEDBPostgreSQL oleDb = UmdbPostgres.OleDb();
            // The database account's own user name is passed upper-cased and still opens the
            // database; Dispose closes it at once because only the constructor's check matters
            // here.
            new GeoUserMgmt(oleDb, UmdbPostgres.User.ToUpper(), UmdbPostgres.Password).Dispose();
            // The same password with another login is refused, and the refusal comes as a
            // GeoException carrying U_INVALID_PASSWORD rather than as a failed connection.
            var e = Assert.Throws<GeoException>(() => new GeoUserMgmt(oleDb, "someone", UmdbPostgres.Password));
            Assert.That(e.Number, Is.EqualTo(GeoException.U_INVALID_PASSWORD));
        }

        [Test]
        public void ValidateUserChecksLoginAndPassword()
        {
            string login = UmdbPostgres.Unique("user");
            UmdbPostgres.With(umdb =>
            {
                umdb.CreateUser("Test User", login, "secret");
                Assert.That(umdb.ValidateUser(login, "secret").Login, Is.EqualTo(login));
                // The three failures are told apart by number: a wrong password, an unknown login
                // (the extra x makes a login that cannot exist), and a second user with a login
                // already taken.
                Assert.That(Assert.Throws<GeoException>(() => umdb.ValidateUser(login, "wrong")).Number, Is.EqualTo(GeoException.U_INVALID_PASSWORD));
                Assert.That(Assert.Throws<GeoException>(() => umdb.ValidateUser(login + "x", "secret")).Number, Is.EqualTo(GeoException.U_NOT_FOUND));
                Assert.That(Assert.Throws<GeoException>(() => umdb.CreateUser("Other", login, "pw")).Number, Is.EqualTo(GeoException.U_DUPLICATE_LOGIN_FOUND));
                // Nothing was saved, so Reset discards the created user.
                umdb.Reset();
            });
        }

        [Test]
        public void DeletedLoggingIsNoLongerFound()
        {
            UmdbPostgres.With(umdb =>
            {
                GeoLogging logging = umdb.CreateLogging(umdb.CreateUser("Test User", UmdbPostgres.Unique("user"), "secret"),
                    GeoLoggingActionType.Registration, "registered", "admin", DateTime.Now);

                // Delete acts at once, with no Save needed before the lookup.
                logging.Delete();

                // A lookup of the deleted GUID throws LOG_NOT_FOUND instead of returning null.
                Assert.That(Assert.Throws<GeoException>(() => umdb.FindLoggingByGUID(logging.GUID)).Number, Is.EqualTo(GeoException.LOG_NOT_FOUND));
                umdb.Reset();
            });
        }

        [Test]
        public void ProjectConfigurationOfAUserCoversTheExtentsOfAllItsGroups()
        {
            UmdbPostgres.With(umdb =>
            {
                GeoUser user = umdb.CreateUser("Test User", UmdbPostgres.Unique("user"), "secret");
                GeoProject project = umdb.CreateProject(UmdbPostgres.Unique("prj"), "", "");
                GeoPrintProfile printProfile = umdb.CreatePrintProfile(UmdbPostgres.Unique("pp"), "");
                var west = (GeoExtentFilter)umdb.CreateFilter(UmdbPostgres.Unique("west"), GeoFilterType.ExtentFilter);
                // With extents given as min x, min y, max x, max y, west is 0,10 to 50,60 and east
                // is 40,5 to 100,55, so they overlap between x 40 and 50.
                west.SetExtent(0, 10, 50, 60);
                var east = (GeoExtentFilter)umdb.CreateFilter(UmdbPostgres.Unique("east"), GeoFilterType.ExtentFilter);
                east.SetExtent(40, 5, 100, 55);
                foreach (GeoExtentFilter extent in new[] { west, east })
                {
                    GeoGroup group = umdb.CreateGroup(UmdbPostgres.Unique("group"), "");
                    group.AppendUser(user);
                    // Only the east group gets an initial extent; west passes null, so the merged
                    // initial extent must be east's alone.
                    project.AddProjectConfig(group, extent, extent == east ? east : null, printProfile);
                }

                // The user belongs to both groups, so the configuration merges both project
                // entries: the maximal extent is their union, min x 0, min y 5 (east), max x 100
                // (east), max y 60 (west).
                IGeoProjectConfiguration configuration = user.GetProjectConfiguration(project);

                IGeoExtentFilter max = configuration.ExtFilter;
                Assert.That(new[] { max.MinX, max.MinY, max.MaxX, max.MaxY }, Is.EqualTo(new double[] { 0, 5, 100, 60 }));
                IGeoExtentFilter init = configuration.ExtFilterInit;
                Assert.That(new[] { init.MinX, init.MinY, init.MaxX, init.MaxY }, Is.EqualTo(new double[] { 40, 5, 100, 55 }));
                Assert.That(configuration.PrintProfile.GUID, Is.EqualTo(printProfile.GUID));
                umdb.Reset();
            });
        }

        [Test]
        public void DeleteAllRolesRemovesTheRolesOfAnApplicationWithTheirAccessFlagLinks()
        {
            UmdbPostgres.With(umdb =>
            {
                GeoApplication application = umdb.CreateApplication(UmdbPostgres.Unique("app"));
                // The role is linked to an access flag, so DeleteAllRoles has to remove that link
                // as well as the role.
                application.AddRole("editor", "").AppendAccessFlag(application.AddAccessFlag("edit", ""));

                application.DeleteAllRoles();

                Assert.That(application.Roles, Is.Empty);
                umdb.Reset();
            });
        }

        [Test]
        public void LayerPermissionOfAUserJoinsTheRightsAndQueryFiltersOfItsGroups()
        {
            UmdbPostgres.With(umdb =>
            {
                GeoUser user = umdb.CreateUser("Test User", UmdbPostgres.Unique("user"), "secret");
                GeoLayer layer = umdb.CreateMap(UmdbPostgres.Unique("map"), "").InsertLayer("roads", "roads", "");
                var north = (GeoQueryFilter)umdb.CreateFilter(UmdbPostgres.Unique("north"), GeoFilterType.QueryFilter);
                north.WhereClause = "ZONE = 'N'";
                var south = (GeoQueryFilter)umdb.CreateFilter(UmdbPostgres.Unique("south"), GeoFilterType.QueryFilter);
                south.WhereClause = "ZONE = 'S'";
                GeoGroup viewers = umdb.CreateGroup(UmdbPostgres.Unique("viewers"), ""), editors = umdb.CreateGroup(UmdbPostgres.Unique("editors"), "");
                viewers.AppendUser(user);
                editors.AppendUser(user);
                // The user is in both groups. The assertions below expect the union of their
                // rights: view, select, create and modify granted, and delete granted by neither
                // group.
                layer.AddPermission(viewers, north, true, true, false, false, false, false, false);
                layer.AddPermission(editors, south, true, false, false, false, true, true, false);

                IGeoLayerPermission permission = user.GetLayerPermission(layer);

                Assert.That(new[] { GeoLayerPermissionType.View, GeoLayerPermissionType.Select, GeoLayerPermissionType.CreateObject, GeoLayerPermissionType.ModifyObject }
                    .Select(permission.Permission), Has.All.True);
                Assert.That(permission.Permission(GeoLayerPermissionType.DeleteObject), Is.False);
                // The two query filters are joined with OR, each in parentheses; either order is
                // accepted because the order in which the groups are merged is not pinned down.
                Assert.That(((IGeoQueryFilter)permission.Filter).WhereClause, Is.EqualTo("(ZONE = 'N') OR (ZONE = 'S')").Or.EqualTo("(ZONE = 'S') OR (ZONE = 'N')"));
                umdb.Reset();
            });
        }

        [Test]
        public void LayerPermissionGrantsOnlyTheRightsOfTheGroupsWithAnEntry()
        {
            UmdbPostgres.With(umdb =>
            {
                GeoLayer layer = umdb.CreateMap(UmdbPostgres.Unique("map"), "").InsertLayer("roads", "roads", "");
                GeoGroup[] groups = { umdb.CreateGroup(UmdbPostgres.Unique("group"), ""), umdb.CreateGroup(UmdbPostgres.Unique("group"), "") };
                // The groups are merged in hash order; the entry goes to the group merged last.
                var order = new System.Collections.Hashtable(groups.Length) { { groups[0].GUID, groups[0] }, { groups[1].GUID, groups[1] } };
                // The permission entry carries no query filter and grants only the first right,
                // which the View check below relies on.
                layer.AddPermission(order.Values.Cast<GeoGroup>().Last(), null, true, false, false, false, false, false, false);

                // The permission is merged from an explicit group array rather than from a user,
                // and one of the two groups has no entry for the layer.
                IGeoLayerPermission permission = umdb.GetLayerPermission(layer, groups);

                Assert.That(permission.Permission(GeoLayerPermissionType.View), Is.True);
                // CreateObject stays false, so the group without an entry adds no rights of its
                // own to the merge.
                Assert.That(permission.Permission(GeoLayerPermissionType.CreateObject), Is.False);
                umdb.Reset();
            });
        }

        [Test]
        public void ClearedFilterOfAMapPermissionStaysClearedInTheUmdb()
        {
            string mapName = UmdbPostgres.Unique("map"), groupName = UmdbPostgres.Unique("group");
            UmdbPostgres.With(umdb =>
            {
                GeoGroup group = umdb.CreateGroup(groupName, "");
                var filter = (GeoQueryFilter)umdb.CreateFilter(UmdbPostgres.Unique("filter"), GeoFilterType.QueryFilter);
                // AddPermission hands back the map permission, whose filter is cleared before
                // Save, so the saved row must not keep the filter it was created with.
                umdb.CreateMap(mapName, "").AddPermission(group, true, filter).Filter = null;
                umdb.Save();
            });

            // Read back in a new connection, the permission's filter must still be null.
            UmdbPostgres.With(umdb =>
                Assert.That(umdb.FindMaps(mapName, "*").Single().Permission(umdb.FindGroups(groupName, "*").Single()).Filter, Is.Null));
        }
    }
}
