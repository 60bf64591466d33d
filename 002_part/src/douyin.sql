-- The database both programs use: run as the server's root, e.g. `mysql < douyin.sql`.
CREATE DATABASE IF NOT EXISTS douyin CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'douyin'@'localhost' IDENTIFIED BY 'douyin';
CREATE USER IF NOT EXISTS 'douyin'@'%' IDENTIFIED BY 'douyin';
GRANT ALL ON douyin.* TO 'douyin'@'localhost';
GRANT ALL ON douyin.* TO 'douyin'@'%';
CREATE TABLE IF NOT EXISTS douyin.MessageLog (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MessTime DATETIME,
  MessType VARCHAR(20),
  MessContent TEXT
);
