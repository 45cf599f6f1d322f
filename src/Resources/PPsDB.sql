CREATE TABLE [Contact] (UserID COUNTER PRIMARY KEY, UserName TEXT(10), SpellName TEXT(50), Department TEXT(50), Job TEXT(50), Telephone TEXT(50), Mobile TEXT(50), Email TEXT(200), Address TEXT(200));
CREATE TABLE [UserRole] (UserName TEXT(100), RoleID INTEGER);
CREATE TABLE [FeedBack] (ID COUNTER PRIMARY KEY, UserName TEXT(100), Content TEXT(200), CreateDate DATETIME);
CREATE TABLE [Users] (Email TEXT(100), IsValid BIT);
