DELETE FROM location;
