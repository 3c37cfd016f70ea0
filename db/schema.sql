-- Schema of the program's database (MariaDB). Loaded by run.sh into a fresh database.
SET NAMES utf8mb4;

CREATE TABLE tUsers (
  userId INT AUTO_INCREMENT PRIMARY KEY,
  userName VARCHAR(50) NOT NULL DEFAULT '',
  userPwd VARCHAR(100) NOT NULL DEFAULT '',
  userFlag INT NOT NULL DEFAULT 0
) DEFAULT CHARSET=utf8mb4;

-- The first user (no page creates users): admin / admin123, stored as DESEncrypt.Encrypt("admin123").
INSERT INTO tUsers (userName, userPwd, userFlag) VALUES ('admin', 'F9F912F2E7B688AEFF25E872F7C781B4', 1);
