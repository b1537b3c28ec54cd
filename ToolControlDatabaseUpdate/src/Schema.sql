-- The tables the program and its service read and write. Permissions, LocationTypes and ToolStatuses
-- are stored as their enum values.
CREATE TABLE IF NOT EXISTS Locations (
    Id INTEGER PRIMARY KEY,
    ParentId INTEGER NULL REFERENCES Locations (Id),
    Name TEXT NOT NULL,
    LocationType INTEGER NOT NULL
);
CREATE TABLE IF NOT EXISTS Employees (
    Id INTEGER PRIMARY KEY,
    Name TEXT NOT NULL,
    Deactivated INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS Groups (
    Id INTEGER PRIMARY KEY,
    Name TEXT NOT NULL,
    HomeLocationId INTEGER NOT NULL REFERENCES Locations (Id),
    Deactivated INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS EmployeesGroups (
    EmployeeId INTEGER NOT NULL REFERENCES Employees (Id),
    GroupId INTEGER NOT NULL REFERENCES Groups (Id),
    PRIMARY KEY (EmployeeId, GroupId)
);
CREATE TABLE IF NOT EXISTS Profiles (
    Id INTEGER PRIMARY KEY,
    Name TEXT NOT NULL
);
-- The permissions a profile grants.
CREATE TABLE IF NOT EXISTS ProfilePermissions (
    ProfileId INTEGER NOT NULL REFERENCES Profiles (Id),
    Permission INTEGER NOT NULL,
    PRIMARY KEY (ProfileId, Permission)
);
-- The profiles a holder of ProfileId may give to others.
CREATE TABLE IF NOT EXISTS ProfilesGranting (
    ProfileId INTEGER NOT NULL REFERENCES Profiles (Id),
    GrantableProfileId INTEGER NOT NULL REFERENCES Profiles (Id),
    PRIMARY KEY (ProfileId, GrantableProfileId)
);
-- A profile held at a location holds at the locations below it too.
CREATE TABLE IF NOT EXISTS EmployeesLocationsProfiles (
    EmployeeId INTEGER NOT NULL REFERENCES Employees (Id),
    LocationId INTEGER NOT NULL REFERENCES Locations (Id),
    ProfileId INTEGER NOT NULL REFERENCES Profiles (Id),
    PRIMARY KEY (EmployeeId, LocationId)
);
CREATE TABLE IF NOT EXISTS GroupsLocationsProfiles (
    GroupId INTEGER NOT NULL REFERENCES Groups (Id),
    LocationId INTEGER NOT NULL REFERENCES Locations (Id),
    ProfileId INTEGER NOT NULL REFERENCES Profiles (Id),
    PRIMARY KEY (GroupId, LocationId)
);
-- One notification per source location and destination (an employee or a group); the events are
-- comma-separated ToolStatuses values.
CREATE TABLE IF NOT EXISTS Notifications (
    SourceLocationId INTEGER NOT NULL REFERENCES Locations (Id),
    DestEmployeeId INTEGER NULL REFERENCES Employees (Id),
    DestGroupId INTEGER NULL REFERENCES Groups (Id),
    EmailEvents TEXT NOT NULL DEFAULT '',
    TextEvents TEXT NOT NULL DEFAULT ''
);
CREATE TABLE IF NOT EXISTS ServiceParameters (
    Id INTEGER PRIMARY KEY CHECK (Id = 1),
    SmtpHost TEXT NULL,
    SmtpPort INTEGER NOT NULL DEFAULT 25,
    SmtpSender TEXT NULL
);
CREATE TABLE IF NOT EXISTS Attachments (
    Id INTEGER PRIMARY KEY,
    ObjectType INTEGER NOT NULL,
    ObjectId INTEGER NOT NULL,
    Name TEXT NOT NULL,
    Size INTEGER NOT NULL,
    Added TEXT NOT NULL
);

-- A new database starts with the root location, the administrator who holds every permission
-- there, and the service parameters row.
INSERT OR IGNORE INTO Locations (Id, ParentId, Name, LocationType) VALUES (1, NULL, 'Enterprise', 0);
INSERT OR IGNORE INTO Employees (Id, Name) VALUES (1, 'Administrator');
INSERT OR IGNORE INTO Profiles (Id, Name) VALUES (1, 'Administrator');
INSERT OR IGNORE INTO ProfilePermissions (ProfileId, Permission) VALUES (1, 0), (1, 1), (1, 2), (1, 3), (1, 4);
INSERT OR IGNORE INTO ProfilesGranting (ProfileId, GrantableProfileId) VALUES (1, 1);
INSERT OR IGNORE INTO EmployeesLocationsProfiles (EmployeeId, LocationId, ProfileId) VALUES (1, 1, 1);
INSERT OR IGNORE INTO ServiceParameters (Id) VALUES (1);
