DELETE FROM loginsession;
DELETE FROM administrator;
