INSERT INTO location (id, value) VALUES (1, 'Isle of Man'), (2, 'Jersey'), (3, 'Guernsey'), (4, 'London');
