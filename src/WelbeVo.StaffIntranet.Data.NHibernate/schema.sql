CREATE TABLE IF NOT EXISTS location (
    id integer PRIMARY KEY,
    value varchar(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS staff (
    id serial PRIMARY KEY,
    lastname varchar(100),
    middlename varchar(100),
    firstname varchar(100),
    emailaddress varchar(255),
    telephonenumber varchar(50),
    extension varchar(20),
    location_id integer NOT NULL REFERENCES location (id) DEFERRABLE INITIALLY DEFERRED,
    photo bytea
);

CREATE TABLE IF NOT EXISTS administrator (
    id serial PRIMARY KEY,
    username varchar(100) NOT NULL UNIQUE,
    password varchar(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS loginsession (
    id uuid PRIMARY KEY,
    administrator_id integer NOT NULL REFERENCES administrator (id) DEFERRABLE INITIALLY DEFERRED,
    lastactivity timestamp NOT NULL
);
