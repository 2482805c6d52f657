CREATE TABLE Person (
    Id int IDENTITY(1,1) PRIMARY KEY,
    FirstName nvarchar(50),
    LastName nvarchar(50)
);

CREATE TABLE UserLogin (
    Id int IDENTITY(1,1) PRIMARY KEY,
    Username nvarchar(50),
    PersonId int
);
