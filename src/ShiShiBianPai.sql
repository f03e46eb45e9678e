create table ShiShi (
    id integer primary key autoincrement,
    ShiShiHao text,
    ShiShiMinChen text,
    NianJi text,
    ZuoWeiShu integer
);

create table XueSheng (
    id integer primary key autoincrement,
    KaoHao text,
    XingMin text,
    BanJi text,
    NianJi text
);

create table BianPai (
    id integer primary key autoincrement,
    NianJi text,
    ShiShiHao text,
    ZuoWeiHao integer,
    KaoHao text
);
