using System.Reflection;

// Program version: Configuration.VersionNumber/MajorVersionNumber are read from it. The major
// version 10 matches the user-management database schema 10.95 of bralemex.UserMgmt, which the
// UMDB version check compares with it.
[assembly: AssemblyVersion("10.95.0.0")]
[assembly: AssemblyFileVersion("10.95.0.0")]
