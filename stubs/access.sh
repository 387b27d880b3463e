#!/bin/sh
# Stand-in for the host's database program that Conn.accessString names (the program an Access
# file opens with, started as "program" "%1"). admin/backup.aspx starts it with one argument,
# "/data/#" followed by the database file; it writes a copy of that database beside it,
# <name>-<yyyyMMddHHmmss>.mdb, with sqlite3's .backup. The build copies it beside Site.dll.
db=${1#/data/#}
exec sqlite3 "$db" ".backup '${db%.mdb}-$(date +%Y%m%d%H%M%S).mdb'"
