/*
 * The stand-in for SQLite.Interop.dll on linux-arm64, where System.Data.SQLite.Core 1.0.115.5 ships no native
 * library: the entry points that System.Data.SQLite calls, under the names it imports, handed on to the
 * machine's own libsqlite3. Only the calls that the stand-in database makes are here.
 */
#include <string.h>
#include <sqlite3.h>

#define WITH_LENGTH(name, call) \
    const char *name(sqlite3_stmt *stmt, int index, int *len) \
    { const char *p = call(stmt, index); *len = p ? (int)strlen(p) : 0; return p; }

int SI00b5de0dbe05adc8(void) { return sqlite3_libversion_number(); }
int SIa069da76968b7553(int op, void *a, void *b) { return sqlite3_config(op, a, b); }               /* sqlite3_config_* */

/* last_rows_affected(), which the EF6 provider's SQL asks for after an insert or update. */
static void last_rows_affected(sqlite3_context *context, int argc, sqlite3_value **argv)
{ sqlite3_result_int(context, sqlite3_changes(sqlite3_context_db_handle(context))); }
int SIfcfad09d1b0a60ec(const char *file, const char *vfs, int flags, int extFuncs, sqlite3 **db)  /* open_interop */
{
    int rc = sqlite3_open_v2(file, db, flags, vfs);
    return rc != SQLITE_OK ? rc : sqlite3_create_function(*db, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
}

int SIa1d7e21a548b910c(sqlite3 *db) { return sqlite3_close_v2(db); }                               /* close_interop */
int SI8e33e5864c547f3f(sqlite3 *db, int ms) { return sqlite3_busy_timeout(db, ms); }
const char *SI9bf461db9bf83c22(sqlite3 *db, int *len)                                              /* errmsg_interop */
{ const char *p = sqlite3_errmsg(db); *len = p ? (int)strlen(p) : 0; return p; }
const char *SIdfd4d81e1791b463(int rc) { return sqlite3_errstr(rc); }
int SI6e6c544c028b2de9(sqlite3 *db) { return sqlite3_changes(db); }                                /* changes_interop */
int SIdca7c218fe9393fb(sqlite3 *db, const char *sql, int n, sqlite3_stmt **stmt, const char **tail, int *len) /* prepare_interop */
{ int rc = sqlite3_prepare_v2(db, sql, n, stmt, tail); *len = *tail ? (int)strlen(*tail) : 0; return rc; }
int SI9c6d7cd7b7d38055(sqlite3_stmt *stmt) { return sqlite3_step(stmt); }
int SI7a4943591207dd14(sqlite3_stmt *stmt) { return sqlite3_reset(stmt); }                         /* reset_interop */
int SIdbbe1b52f304f379(sqlite3_stmt *stmt) { return sqlite3_finalize(stmt); }                      /* finalize_interop */
int SIb4089165600bb7f5(sqlite3_stmt *stmt) { return sqlite3_stmt_readonly(stmt); }
int SI31a566678d8c54ab(sqlite3_stmt *stmt) { return sqlite3_bind_parameter_count(stmt); }
WITH_LENGTH(SIa9b758d3ae2e9aea, sqlite3_bind_parameter_name)
int SIa618e7f1e95b5c32(sqlite3_stmt *stmt, int i) { return sqlite3_bind_null(stmt, i); }
int SIde347320a2d725fa(sqlite3_stmt *stmt, int i, int value) { return sqlite3_bind_int(stmt, i, value); }
int SI46481015c7f49c68(sqlite3_stmt *stmt, int i, sqlite3_int64 value) { return sqlite3_bind_int64(stmt, i, value); }
int SI2bc16556d60ccfcd(sqlite3_stmt *stmt, int i, const char *value, int n, void *d) { return sqlite3_bind_text(stmt, i, value, n, SQLITE_TRANSIENT); }
int SIf8ee6276be88ce12(sqlite3_stmt *stmt) { return sqlite3_column_count(stmt); }
int SI4983499b64278231(sqlite3_stmt *stmt, int i) { return sqlite3_column_type(stmt, i); }
int SIbff6307869d58daf(sqlite3_stmt *stmt, int i) { return sqlite3_column_int(stmt, i); }
sqlite3_int64 SIf8364af380546f2d(sqlite3_stmt *stmt, int i) { return sqlite3_column_int64(stmt, i); }
WITH_LENGTH(SI64119fb980b7e962, sqlite3_column_name)
WITH_LENGTH(SI8dd2c969f2a6a31e, sqlite3_column_decltype)
const unsigned char *SIe2cb515ade8c0235(sqlite3_stmt *stmt, int i, int *len)                      /* column_text_interop */
{ const unsigned char *p = sqlite3_column_text(stmt, i); *len = sqlite3_column_bytes(stmt, i); return p; }
void *SIea4313bfab0cfe57(sqlite3 *db, void *f, void *arg) { return sqlite3_rollback_hook(db, f, arg); }
void *SIfd52d1389825aac4(sqlite3 *db, void *f, void *arg) { return sqlite3_commit_hook(db, f, arg); }
void *SI546abd8b90c0f48d(sqlite3 *db, void *f, void *arg) { return sqlite3_update_hook(db, f, arg); }
int SI2c7820fd77bf7594(sqlite3 *db, void *f, void *arg) { return sqlite3_set_authorizer(db, f, arg); }
int SI4ceb9ee614df7639(sqlite3 *db, void *f, void *arg) { return sqlite3_busy_handler(db, f, arg); }
void SI0a8f1a0337a9feb7(sqlite3 *db, int ops, void *f, void *arg) { sqlite3_progress_handler(db, ops, f, arg); }
int SI3f8b1cdb4dc92eff(sqlite3 *db, unsigned mask, void *f, void *arg) { return sqlite3_trace_v2(db, mask, f, arg); }
