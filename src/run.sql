-- The game database. The build turns this file into MainLogic.m_data.
CREATE TABLE Audio (ID INTEGER PRIMARY KEY, Type INTEGER, AudioName TEXT, Path TEXT);
INSERT INTO Audio VALUES
(1, 1, 'menu', 'Audio/menu'),
(2, 1, 'play', 'Audio/play'),
(3, 1, 'bg1', 'Audio/bg1'),
(4, 1, 'bg2', 'Audio/bg2'),
(5, 2, 'bt', 'Audio/bt'),
(6, 2, 'shipfire', 'Audio/shipfire');

CREATE TABLE Ship (ShipId INTEGER PRIMARY KEY, ShipName TEXT, Num INTEGER, PaoSpeed REAL, PaoKouNum INTEGER,
  Armor INTEGER, ArmorLevel INTEGER, Speed INTEGER, SpeedLevel INTEGER, Damage INTEGER, DamageLevel INTEGER,
  Reload REAL, ReloadLevel INTEGER, Bullet INTEGER, Plane INTEGER, Fish INTEGER, Missile INTEGER, God INTEGER,
  Price INTEGER, Level INTEGER, AssetPath TEXT, GameAssetPath TEXT);
INSERT INTO Ship VALUES
(0, 'Corvette', 1, 1.0, 2, 1500, 0, 40, 0, 80, 0, 2.0, 0, 100, 0, 2, 2, 2, 0, 0, 'Prefab/Ship/Corvette', 'Prefab/Ship/CorvetteBattle'),
(1, 'Frigate', 1, 1.2, 3, 2400, 0, 50, 0, 120, 0, 1.8, 0, 150, 1, 3, 0, 2, 3000, 2, 'Prefab/Ship/Frigate', 'Prefab/Ship/FrigateBattle'),
(2, 'Destroyer', 1, 1.5, 4, 3200, 0, 60, 0, 180, 0, 1.5, 0, 200, 2, 4, 4, 3, 8000, 5, 'Prefab/Ship/Destroyer', 'Prefab/Ship/DestroyerBattle'),
(3, 'Cruiser', 1, 1.8, 6, 4500, 0, 45, 0, 260, 0, 1.6, 0, 300, 3, 4, 6, 3, 20000, 25, 'Prefab/Ship/Cruiser', 'Prefab/Ship/CruiserBattle'),
(99, 'Trainer', 1, 1.0, 2, 1000, 0, 40, 0, 60, 0, 2.0, 0, 100, 0, 0, 1, 0, 0, 0, 'Prefab/Ship/Trainer', 'Prefab/Ship/TrainerBattle');

CREATE TABLE ShipItemLevel (ShipId INTEGER, ItemLevel INTEGER, Armor INTEGER, ArmorPrice INTEGER, Speed INTEGER,
  SpeedPrice INTEGER, Damage INTEGER, DamagePrice INTEGER, Reload REAL, ReloadPrice INTEGER);
INSERT INTO ShipItemLevel VALUES
(0, 1, 200, 500, 5, 400, 10, 600, 0.2, 700),
(0, 2, 400, 1000, 10, 800, 20, 1200, 0.4, 1400),
(1, 1, 300, 800, 5, 600, 15, 900, 0.2, 1000),
(1, 2, 600, 1600, 10, 1200, 30, 1800, 0.4, 2000),
(2, 1, 400, 1200, 5, 900, 20, 1300, 0.2, 1500),
(2, 2, 800, 2400, 10, 1800, 40, 2600, 0.3, 3000),
(3, 1, 500, 2000, 5, 1500, 25, 2200, 0.2, 2500),
(3, 2, 1000, 4000, 10, 3000, 50, 4400, 0.3, 5000);

CREATE TABLE DayRefresh (Id INTEGER PRIMARY KEY, Day INTEGER, PlaneNum INTEGER, PaoSpeed REAL, PaoNum INTEGER,
  Reload REAL, RefreshTime REAL, RefreshNum INTEGER, RefreshCount INTEGER, RefreshRule TEXT,
  HealthAddition REAL, AttackAddition REAL);
INSERT INTO DayRefresh VALUES
(1, 1, 2, 1.0, 2, 3.0, 10.0, 3, 10, '1,1,2', 0.0, 0.0),
(2, 2, 3, 1.2, 3, 2.5, 8.0, 4, 15, '1,2,2', 0.2, 0.1);

-- Finish: -1 locked, 0 open, 1 to 3 stars.
CREATE TABLE Level (Id INTEGER PRIMARY KEY, LevelId INTEGER, DayId INTEGER, LevelIndex INTEGER, Finish INTEGER,
  BossFlag INTEGER, RewardMoney INTEGER);
INSERT INTO Level VALUES
(1, 1, 1, 1, 0, 0, 500),
(2, 2, 1, 2, -1, 0, 600),
(3, 3, 1, 3, -1, 0, 700),
(4, 4, 1, 4, -1, 0, 800),
(5, 5, 1, 5, -1, 0, 900),
(6, 6, 1, 6, -1, 1, 1500),
(7, 7, 2, 1, -1, 0, 1000),
(8, 8, 2, 2, -1, 0, 1100),
(9, 9, 2, 3, -1, 0, 1200),
(10, 10, 2, 4, -1, 0, 1300),
(11, 11, 2, 5, -1, 0, 1400),
(12, 12, 2, 6, -1, 1, 2500);
