/* Stand-in for the native protection library "galsato" (imported by GALSATO.CSecureVar): each handle holds one 64-bit slot. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>

/* Boolean answers are C ints (1/0), the width the default BOOL marshalling of the C# side reads.
   One lock guards the table: the C# finalizers release handles from their own thread. */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* A slot keeps the type it was created with and its bits (integer, float or double). */
typedef struct {
	int used;
	int type;
	union { int64_t n; float f; double d; } v;
} slot_t;

static slot_t *slots = NULL;
static int64_t slot_count = 0;

static slot_t *find(int64_t h)
{
	if (h <= 0 || h > slot_count || !slots[h - 1].used)
		return NULL;
	return &slots[h - 1];
}

/* Creates a variable of the given NM_SECUREVAR_TYPE; handles start at 1, 0 means failure. */
int ctsvar(int type)
{
	int64_t i;
	int h = 0;
	pthread_mutex_lock(&lock);
	for (i = 0; i < slot_count; i++)
		if (!slots[i].used)
			break;
	if (i == slot_count) {
		int64_t n = slot_count ? slot_count * 2 : 64;
		slot_t *grown = realloc(slots, (size_t)n * sizeof(slot_t));
		if (!grown)
			goto out;
		memset(grown + slot_count, 0, (size_t)(n - slot_count) * sizeof(slot_t));
		slots = grown;
		slot_count = n;
	}
	slots[i].used = 1;
	slots[i].type = type;
	slots[i].v.n = 0;
	h = (int)(i + 1);
out:
	pthread_mutex_unlock(&lock);
	return h;
}

int setnvl(int64_t h, int64_t value) { slot_t *s; pthread_mutex_lock(&lock); s = find(h); if (s) { s->v.n = value; } pthread_mutex_unlock(&lock); return s != NULL; }
int64_t getnvl(int64_t h) { int64_t r; slot_t *s; pthread_mutex_lock(&lock); s = find(h); r = s ? s->v.n : 0; pthread_mutex_unlock(&lock); return r; }
int nvlad(int64_t h, int64_t value) { slot_t *s; pthread_mutex_lock(&lock); s = find(h); if (s) { s->v.n += value; } pthread_mutex_unlock(&lock); return s != NULL; }
int nvlsu(int64_t h, int64_t value) { slot_t *s; pthread_mutex_lock(&lock); s = find(h); if (s) { s->v.n -= value; } pthread_mutex_unlock(&lock); return s != NULL; }

int setfvl(int64_t h, float value) { slot_t *s; pthread_mutex_lock(&lock); s = find(h); if (s) { s->v.f = value; } pthread_mutex_unlock(&lock); return s != NULL; }
float getfvl(int64_t h) { float r; slot_t *s; pthread_mutex_lock(&lock); s = find(h); r = s ? s->v.f : 0.0f; pthread_mutex_unlock(&lock); return r; }
int fvlad(int64_t h, float value) { slot_t *s; pthread_mutex_lock(&lock); s = find(h); if (s) { s->v.f += value; } pthread_mutex_unlock(&lock); return s != NULL; }
int fvlsu(int64_t h, float value) { slot_t *s; pthread_mutex_lock(&lock); s = find(h); if (s) { s->v.f -= value; } pthread_mutex_unlock(&lock); return s != NULL; }

int setdvl(int64_t h, double value) { slot_t *s; pthread_mutex_lock(&lock); s = find(h); if (s) { s->v.d = value; } pthread_mutex_unlock(&lock); return s != NULL; }
double getdvl(int64_t h) { double r; slot_t *s; pthread_mutex_lock(&lock); s = find(h); r = s ? s->v.d : 0.0; pthread_mutex_unlock(&lock); return r; }
int dvlad(int64_t h, double value) { slot_t *s; pthread_mutex_lock(&lock); s = find(h); if (s) { s->v.d += value; } pthread_mutex_unlock(&lock); return s != NULL; }
int dvlsu(int64_t h, double value) { slot_t *s; pthread_mutex_lock(&lock); s = find(h); if (s) { s->v.d -= value; } pthread_mutex_unlock(&lock); return s != NULL; }

void rlsvar(int64_t h) { slot_t *s; pthread_mutex_lock(&lock); s = find(h); if (s) { s->used = 0; s->v.n = 0; } pthread_mutex_unlock(&lock); }

void rlsvarall(void)
{
	pthread_mutex_lock(&lock);
	free(slots);
	slots = NULL;
	slot_count = 0;
	pthread_mutex_unlock(&lock);
}

