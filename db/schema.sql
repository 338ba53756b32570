-- 六合彩会员站的表和视图 (MariaDB, lower_case_table_names=1)
DROP DATABASE IF EXISTS lh;
CREATE DATABASE lh CHARACTER SET utf8mb4;
USE lh;

-- 公司资料及各游戏规则
CREATE TABLE coinfo (
  CoNo VARCHAR(10) PRIMARY KEY,
  CoName VARCHAR(50) NOT NULL,
  MoneyName VARCHAR(20) NOT NULL,
  CoBylawTM TEXT NULL
);

-- 会员
CREATE TABLE systemusers (
  UserId VARCHAR(20) PRIMARY KEY,
  UserPassword VARCHAR(100) NOT NULL, -- 迭代次数:盐:PBKDF2-SHA256值 (Base64)
  CoNo VARCHAR(10) NOT NULL,
  xynd DECIMAL(14,2) NOT NULL DEFAULT 0,
  xyndyy DECIMAL(14,2) NOT NULL DEFAULT 0,
  UserTmLevel VARCHAR(10) NOT NULL,
  UserLevelPl VARCHAR(100) NOT NULL,
  UserTmtypeStop VARCHAR(30) NOT NULL,
  PercentNumA DECIMAL(5,2) NOT NULL DEFAULT 0,
  PercentNumB DECIMAL(5,2) NOT NULL DEFAULT 0,
  PercentNumC DECIMAL(5,2) NOT NULL DEFAULT 0,
  PercentNumD DECIMAL(5,2) NOT NULL DEFAULT 0,
  PrintUser INT NOT NULL DEFAULT 0,
  TmsysUser INT NOT NULL DEFAULT 1,
  D3sysUser INT NOT NULL DEFAULT 1,
  P3sysUser INT NOT NULL DEFAULT 1
);

-- 每公司当前一期及其开奖号码
CREATE TABLE TmNoWin (
  sysid INT AUTO_INCREMENT PRIMARY KEY,
  tmwinno VARCHAR(20) NOT NULL,
  tmwindate DATETIME NOT NULL,
  tmwinName VARCHAR(20) NOT NULL,
  tmwinmemo VARCHAR(100) NULL,
  tmwinstart DATETIME NOT NULL,
  tmwinend DATETIME NOT NULL,
  CoNo VARCHAR(10) NOT NULL UNIQUE,
  TmZma INT NOT NULL DEFAULT 0, TmZmb INT NOT NULL DEFAULT 0, TmZmc INT NOT NULL DEFAULT 0,
  TmZmd INT NOT NULL DEFAULT 0, TmZme INT NOT NULL DEFAULT 0, TmZmf INT NOT NULL DEFAULT 0,
  TmZm INT NOT NULL DEFAULT 0,
  TmZmSum INT NULL, TmZmDa VARCHAR(10) NULL, TmZmXa VARCHAR(10) NULL, TmZmHeda VARCHAR(10) NULL,
  TmZmSumda VARCHAR(10) NULL, TmZmSumxa VARCHAR(10) NULL,
  TmDate DATETIME NULL, Manageid VARCHAR(20) NULL, ManageName VARCHAR(50) NULL, ManageDate DATETIME NULL
);

-- 玩法
CREATE TABLE tmclass (
  TmClassId VARCHAR(10) PRIMARY KEY,
  TmClassName VARCHAR(50) NOT NULL,
  TmClassStop INT NOT NULL DEFAULT 0
);

-- 玩法下的号码/类型, 赔率及号码属性
CREATE TABLE tmtype (
  TmTypeId VARCHAR(10) NOT NULL,
  CoNo VARCHAR(10) NOT NULL,
  TmClassId VARCHAR(10) NOT NULL,
  TmTypeName VARCHAR(50) NOT NULL,
  TmTypeCaption VARCHAR(50) NOT NULL,
  TmTypeValue VARCHAR(50) NOT NULL,
  TmTypePl DECIMAL(10,3) NOT NULL,
  TmTypePla DECIMAL(10,3) NOT NULL,
  TmTypeStop INT NOT NULL DEFAULT 0,
  TmTypePlBase DECIMAL(10,3) NOT NULL,
  TmTypeAutoJe DECIMAL(14,2) NOT NULL DEFAULT 0,
  TmTypeAutoPl DECIMAL(10,3) NOT NULL DEFAULT 0,
  xa VARCHAR(5) NULL, da VARCHAR(5) NULL, tmball VARCHAR(5) NULL, hxa VARCHAR(5) NULL, TmProperty VARCHAR(5) NULL,
  PRIMARY KEY (TmTypeId, CoNo)
);

-- 会员各玩法限额
CREATE TABLE userlimit (
  UserId VARCHAR(20) NOT NULL,
  TmClassId VARCHAR(10) NOT NULL,
  TmTypeDx DECIMAL(14,2) NOT NULL,
  TmTypeDz DECIMAL(14,2) NOT NULL,
  TmTypeDc DECIMAL(14,2) NOT NULL,
  TmTypeDd DECIMAL(14,2) NOT NULL,
  PRIMARY KEY (UserId, TmClassId)
);

-- 生肖/尾数等号码组合
CREATE TABLE tmcombo (
  Tmid INT NOT NULL,
  TmCaption VARCHAR(20) NOT NULL,
  Tmvalue VARCHAR(20) NOT NULL,
  TmCombo VARCHAR(20) NOT NULL,
  TmNo VARCHAR(200) NOT NULL,
  PRIMARY KEY (TmCaption, Tmid)
);

-- 注单
CREATE TABLE tmchip (
  ChipId INT AUTO_INCREMENT PRIMARY KEY,
  ChipType VARCHAR(5) NOT NULL,
  TmClassId VARCHAR(10) NOT NULL,
  tmwinno VARCHAR(20) NOT NULL,
  TmTypeId VARCHAR(10) NOT NULL,
  TmTypeName VARCHAR(50) NOT NULL,
  TmNoValue VARCHAR(100) NOT NULL,
  TmNoMemo VARCHAR(200) NOT NULL,
  Pl DECIMAL(10,3) NOT NULL,
  Pla DECIMAL(10,3) NOT NULL,
  CoNo VARCHAR(10) NOT NULL,
  UserId VARCHAR(20) NOT NULL,
  ClientIP VARCHAR(50) NOT NULL,
  UserLevel VARCHAR(10) NOT NULL,
  PercentNumD DECIMAL(5,2) NOT NULL, PercentNumC DECIMAL(5,2) NOT NULL,
  PercentNumB DECIMAL(5,2) NOT NULL, PercentNumA DECIMAL(5,2) NOT NULL,
  Amount DECIMAL(14,2) NOT NULL,
  RandomNo VARCHAR(20) NOT NULL,
  NowText VARCHAR(40) NOT NULL,
  PrintNo VARCHAR(40) NOT NULL,
  Serial VARCHAR(40) NOT NULL,
  ChipDate DATETIME NOT NULL
);

-- 本期注单
CREATE VIEW v_tmchip_now AS
  SELECT c.* FROM tmchip c JOIN TmNoWin w ON w.CoNo = c.CoNo AND w.tmwinno = c.tmwinno;

CREATE VIEW v_tmtype AS SELECT * FROM tmtype;

CREATE VIEW v_tmtype_user AS
  SELECT t.TmTypeId, t.CoNo, t.TmClassId, t.TmTypeName, t.TmTypeCaption, t.TmTypeValue, t.TmTypePl, t.TmTypePla, t.TmTypeStop,
         u.UserId, l.TmTypeDx, l.TmTypeDz, l.TmTypeDc, l.TmTypeDd,
         (SELECT COALESCE(SUM(c.Amount), 0) FROM v_tmchip_now c WHERE c.UserId = u.UserId AND c.TmTypeId = t.TmTypeId AND c.CoNo = t.CoNo) AS Tmje
  FROM tmtype t JOIN systemusers u ON u.CoNo = t.CoNo JOIN userlimit l ON l.UserId = u.UserId AND l.TmClassId = t.TmClassId;

CREATE VIEW v_tmclass_user AS
  SELECT c.TmClassId, c.TmClassName, c.TmClassStop, l.UserId, l.TmTypeDx, l.TmTypeDz, l.TmTypeDc, l.TmTypeDd,
         (SELECT COALESCE(SUM(w.Amount), 0) FROM v_tmchip_now w WHERE w.UserId = l.UserId AND w.TmClassId = c.TmClassId) AS tmje
  FROM tmclass c JOIN userlimit l ON l.TmClassId = c.TmClassId;

CREATE VIEW v_Tmtype_user_tmvalue AS
  SELECT v.TmTypeId, v.TmClassId, v.TmTypeName, v.TmTypeCaption, v.TmTypeStop, v.UserId, v.TmTypeDx, v.TmTypeDz, v.TmTypeDc, v.TmTypeDd,
         c.TmNoValue AS tmNoValue, MAX(c.TmNoMemo) AS tmnoMemo, SUM(c.Amount) AS Tmje
  FROM v_tmtype_user v JOIN v_tmchip_now c ON c.UserId = v.UserId AND c.TmTypeId = v.TmTypeId AND c.CoNo = v.CoNo
  GROUP BY v.TmTypeId, v.TmClassId, v.TmTypeName, v.TmTypeCaption, v.TmTypeStop, v.UserId, v.TmTypeDx, v.TmTypeDz, v.TmTypeDc, v.TmTypeDd, c.TmNoValue;

CREATE USER IF NOT EXISTS 'lh'@'127.0.0.1' IDENTIFIED BY 'lh';
GRANT ALL ON lh.* TO 'lh'@'127.0.0.1';
