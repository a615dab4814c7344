-- The SQL Server stand-in's sample database: a few articles and the test(code) procedure.
DROP TABLE IF EXISTS article CASCADE;
CREATE TABLE article (name text, code text, price numeric);
INSERT INTO article VALUES ('Bolt', '12345', 0.25), ('Nut', '12345', 0.10), ('Washer', '67890', 0.05);
CREATE FUNCTION test(c text) RETURNS SETOF article AS 'SELECT * FROM article WHERE code = c' LANGUAGE sql;
