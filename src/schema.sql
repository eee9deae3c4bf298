-- 单据信息: 宿主应用登记的单据类型
CREATE TABLE BillInfo (
    BillType TEXT NOT NULL PRIMARY KEY,
    BillName TEXT NOT NULL,
    BillTitle TEXT,
    BillTableName TEXT NOT NULL
);

-- 下游关联: 一行一个关联, 按上游单据类型保存
CREATE TABLE LinkDown (
    Id INTEGER PRIMARY KEY,
    SourceType TEXT NOT NULL,
    SourceId INTEGER NOT NULL,
    TargetName TEXT,
    TargetTitle TEXT,
    TargetTableName TEXT,
    TargetId INTEGER NOT NULL,
    TenantId INTEGER NOT NULL
);
