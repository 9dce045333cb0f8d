#!/bin/sh
# Stand-in for SQL Server, which cannot be had here: starts Debian's PostgreSQL 15 cluster
# (creating it when there is none), recreates the empty database "enterprise" and its role for the
# connection string named "Default" in the tests' and the example's App.config, and adds
# isnull(a, b) = COALESCE(a, b), the one piece of SQL Server that the given SQL uses.
set -e
pg_lsclusters -h | grep -q '^15 *main ' || pg_createcluster 15 main
pg_ctlcluster 15 main start 2>/dev/null || pg_ctlcluster 15 main status >/dev/null
cd /
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
DROP DATABASE IF EXISTS enterprise;
DROP ROLE IF EXISTS enterprise;
CREATE ROLE enterprise LOGIN PASSWORD 'enterprise';
CREATE DATABASE enterprise OWNER enterprise;
\c enterprise
CREATE FUNCTION isnull(anyelement, anyelement) RETURNS anyelement AS 'SELECT COALESCE($1, $2)' LANGUAGE sql IMMUTABLE;
SQL
