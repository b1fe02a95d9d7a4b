-- Schema and seed of the APIDB database. The start command makes APIDB.db from this script when it is missing.
-- Column orders are fixed: pages read some cells by position.
CREATE TABLE Theme (ID INTEGER PRIMARY KEY, PageBackColour TEXT, FiltersHeaderBackColour TEXT, FiltersBodyBackColour TEXT,
    BodyHeaderBackColour TEXT, BodyBackColour TEXT, TopCatHeaderBackColour TEXT, TopCatBodyBackColour TEXT,
    SubCatHeaderBackColour TEXT, SubCatBodyBackColour TEXT, MenuType TEXT);
CREATE TABLE MetaTags (Page TEXT PRIMARY KEY, Title TEXT, Keyword TEXT, [Desc] TEXT);
CREATE TABLE Pass (Pass TEXT);
CREATE TABLE Misc (ID INTEGER PRIMARY KEY, MailServer TEXT, MailFrom TEXT, MailTo TEXT);
CREATE TABLE Menu (MenuId INTEGER PRIMARY KEY, ParentId INTEGER, InnerHtml TEXT, LevelURL TEXT);
CREATE TABLE TopCategories (ID INTEGER PRIMARY KEY, Name TEXT, CategoryID TEXT);
CREATE TABLE Brands (ID INTEGER PRIMARY KEY, ImageURL TEXT, LinkURL TEXT, Name TEXT);

INSERT INTO Theme VALUES (1, '#F0F4FA', '#3A5F9E', '#E4ECF7', '#3A5F9E', '#FFFFFF', '#3A5F9E', '#E4ECF7', '#5B7DB8', '#FFFFFF', 'blue');

INSERT INTO MetaTags VALUES ('Default', '%sitename% - compare prices', 'compare prices, online shopping', '%sitename% compares prices from many stores');
INSERT INTO MetaTags VALUES ('Products', '%keyword% - compare prices at %sitename%', '%keyword%, best price', 'Compare %keyword% prices at %sitename%');
INSERT INTO MetaTags VALUES ('Offers', '%keyword% offers at %sitename%', '%keyword%, offers, stores', '%description% - offers at %sitename%');

INSERT INTO Pass VALUES ('uLTlpMtb8NFQKvpBfKDyKw==:djdLLczIZVNYVTgKjtDBvuv82rLAMmDV9CAkZzQXqkU=');

INSERT INTO Misc VALUES (1, '127.0.0.1', 'site@localhost', 'owner@localhost');

INSERT INTO Menu VALUES (1, 0, 'Electronics', '/cat~Electronics~cid~400000.aspx');
INSERT INTO Menu VALUES (2, 1, 'Televisions', '/ke~Televisions~ca~401000.aspx');
INSERT INTO Menu VALUES (3, 1, 'Headphones', '/ke~Headphones~ca~402000.aspx');
INSERT INTO Menu VALUES (4, 0, 'Appliances', '/cat~Appliances~cid~18000000.aspx');
INSERT INTO Menu VALUES (5, 4, 'Refrigerators', '/ke~Refrigerators~ca~18010000.aspx');
INSERT INTO Menu VALUES (6, 4, 'Microwaves', '/ke~Microwaves~ca~18030000.aspx');
INSERT INTO Menu VALUES (7, 0, 'About Us', '/aboutus.aspx');

INSERT INTO TopCategories VALUES (1, 'Appliances', '18000000');
INSERT INTO TopCategories VALUES (2, 'Electronics', '400000');
INSERT INTO TopCategories VALUES (3, 'Home & Garden', '12000000');

INSERT INTO Brands VALUES (1, '~/images/brands/audiotechnica.gif', '/ke~audio-technica.aspx', 'Audio-Technica');
INSERT INTO Brands VALUES (2, '~/images/brands/bose.gif', '/ke~bose.aspx', 'Bose');
INSERT INTO Brands VALUES (3, '~/images/brands/canon.gif', '/ke~canon.aspx', 'Canon');
INSERT INTO Brands VALUES (4, '~/images/brands/jbl.gif', '/ke~jbl.aspx', 'JBL');
INSERT INTO Brands VALUES (5, '~/images/brands/lg.gif', '/ke~lg.aspx', 'LG');
INSERT INTO Brands VALUES (6, '~/images/brands/nikon.gif', '/ke~nikon.aspx', 'Nikon');
INSERT INTO Brands VALUES (7, '~/images/brands/panasonic.gif', '/ke~panasonic.aspx', 'Panasonic');
INSERT INTO Brands VALUES (8, '~/images/brands/samsung.gif', '/ke~samsung.aspx', 'Samsung');
INSERT INTO Brands VALUES (9, '~/images/brands/sennheiser.gif', '/ke~sennheiser.aspx', 'Sennheiser');
INSERT INTO Brands VALUES (10, '~/images/brands/sony.gif', '/ke~sony.aspx', 'Sony');
INSERT INTO Brands VALUES (11, '~/images/brands/vizio.gif', '/ke~vizio.aspx', 'Vizio');
INSERT INTO Brands VALUES (12, '~/images/brands/whirlpool.gif', '/ke~whirlpool.aspx', 'Whirlpool');
