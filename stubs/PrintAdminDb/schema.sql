-- The stand-in for the product's SQL Server database: the tables PageLimitDbContext maps, in SQLite.
CREATE TABLE PageLimits (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Name nvarchar(50) NOT NULL UNIQUE,
    LimitType int NOT NULL,
    ScheduledCharge bit NOT NULL,
    ChargePriodType int NOT NULL,
    ChargeTime time NOT NULL,
    ChargeDayOfWeek int NOT NULL,
    ChargeDay int NOT NULL,
    ChargeMonth int NOT NULL,
    CarryOver bit NOT NULL
);

CREATE TABLE PageLimitDetails (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    LimitType int NOT NULL,
    LimitTypeOfFunction int NOT NULL,
    LimitTypeOfColor int NOT NULL,
    "Limit" bit NOT NULL,
    InitialPage int NOT NULL,
    PageLimitId int NOT NULL REFERENCES PageLimits (Id) ON DELETE CASCADE
);

CREATE TABLE PageLimitUsingUserIds (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    UserId nvarchar(4000),
    PageLimitId int NOT NULL REFERENCES PageLimits (Id) ON DELETE CASCADE
);

CREATE TABLE PageLimitUsingUserGroupIds (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    UserGroupId int NOT NULL,
    PageLimitId int NOT NULL REFERENCES PageLimits (Id) ON DELETE CASCADE
);
