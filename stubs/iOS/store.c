/* Stand-in for the native iOS store plugin (StoreKit behind SDK.cs's "__Internal" calls), built into
   lib__Internal.so. It holds the products a caller gives it and takes no payment: every purchase
   answers the fail method. It answers through the UnitySendMessage that the player hands it. */
#include <stdio.h>
#include <string.h>

typedef void (*SendMessageFunction)(const char *obj, const char *method, const char *message);
static SendMessageFunction UnitySendMessage;
static char products[4096];

void UnityRegisterSendMessage(SendMessageFunction function) { UnitySendMessage = function; }

/* The store's catalogue, as set up in the store's own console. */
void Store_AddProduct(const char *productIdentifier)
{
    if (strlen(products) + strlen(productIdentifier) + 4 >= sizeof products) return;
    if (products[0]) strcat(products, ",");
    strcat(products, "\"");
    strcat(products, productIdentifier);
    strcat(products, "\"");
}

int SDK_Init(const char *gameObject, const char *extraInfo, const char *success, const char *fail)
{
    UnitySendMessage(gameObject, success, extraInfo);
    return 0;
}

void SDK_LoadProducts(const char *gameObject, const char *success, const char *fail)
{
    char message[sizeof products + 2];
    snprintf(message, sizeof message, "[%s]", products);
    UnitySendMessage(gameObject, success, message);
}

void SDK_Purchase(const char *productIdentifier, const char *extraData, const char *gameObject,
                  const char *success, const char *fail, const char *cancel, const char *progress)
{
    char message[512];
    snprintf(message, sizeof message, "{\"productIdentifier\":\"%s\",\"error\":\"payment not made\"}", productIdentifier);
    UnitySendMessage(gameObject, fail, message);
}
