INSERT INTO administrator (id, username, password) VALUES (1, 'user1', 'password1');
