-- The demo database PUBS_QA (plainest working form, written from the code that installs and looks for it)
IF DB_ID('PUBS_QA') IS NULL CREATE DATABASE PUBS_QA
GO
USE PUBS_QA
GO
CREATE TABLE dbo.authors (au_id varchar(11) NOT NULL PRIMARY KEY, au_lname varchar(40) NOT NULL, au_fname varchar(20) NOT NULL, phone char(12) NOT NULL DEFAULT 'UNKNOWN')
GO
CREATE TABLE dbo.titles (title_id varchar(6) NOT NULL PRIMARY KEY, title varchar(80) NOT NULL, price money NULL, ytd_sales int NULL)
GO
