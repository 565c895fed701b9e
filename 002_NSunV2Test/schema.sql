-- The us table that UsEntity maps, and the stored procedures that UsQuery calls.
CREATE TABLE IF NOT EXISTS us (
  id INT AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(50),
  pass VARCHAR(50)
);
CREATE OR REPLACE PROCEDURE us_all() SELECT * FROM us ORDER BY id;
CREATE OR REPLACE PROCEDURE us_by_name(IN p_name VARCHAR(50)) SELECT * FROM us WHERE name = p_name ORDER BY id;
