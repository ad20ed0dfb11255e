INSERT INTO administrator (id, username, password) VALUES (1, 'user1', 'password1') ON CONFLICT DO NOTHING;
INSERT INTO loginsession (id, administrator_id, lastactivity) VALUES ('E613AC98-9B86-4d06-88CE-55B6B304BEA9', 1, now());
