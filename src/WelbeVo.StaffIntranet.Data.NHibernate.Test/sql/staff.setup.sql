INSERT INTO staff (id, lastname, middlename, firstname, emailaddress, telephonenumber, extension, location_id, photo) VALUES
    (1, 'Bloggs', 'Henry', 'Joe', 'joe@bloggs.com', '01624 675642', '5642', 1, '\x010203'),
    (2, 'Doe', 'Bob', 'John', 'john@initech.com', '03212 877784', '7784', 4, NULL),
    (3, 'Black', 'Sue', 'Jill', 'jill@somewhere.com', '08711 744562', '4562', 1, NULL),
    (4, 'Fisco', 'Henry', 'Bob', 'bob@saitek.com', '046457 899947', '9947', 2, NULL);
SELECT setval(pg_get_serial_sequence('staff', 'id'), 4);
